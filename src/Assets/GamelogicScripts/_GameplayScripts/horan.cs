/*
 * Plays the parent's AudioSource when an object tagged "vehicle" enters this trigger. It then
 * disables its own collider, so the sound cannot retrigger until re turns the collider back on 5
 * seconds later.
 */
using UnityEngine;


    public class horan : MonoBehaviour {
         private AudioSource aud;
   
        void Start()
        {
        }
        void Update()
        {

        }

    void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "vehicle")
            {
              
                aud = GetComponentInParent<AudioSource>();
                aud.Play();
                gameObject.GetComponent<Collider>().enabled = false;
                Invoke("re", 5);
            
            

            }
        }
        void re()
        {
           
            gameObject.GetComponent<Collider>().enabled = true;

        }

    }
