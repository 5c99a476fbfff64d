using UnityEngine;

public class AutoDestroyParticles : MonoBehaviour
{
    ParticleSystem ps;
    
    // Start is called before the first frame update
    void Start()
    {  
        // Destroyed after the system's duration; any particles still alive then vanish.
        Destroy(gameObject, GetComponent<ParticleSystem>().main.duration);
    }

    // Update is called once per frame
    void Update()
    {
      
       
    }
}
