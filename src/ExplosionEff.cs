/*
 * Removes its game object 0.4 seconds after it starts.
 */
using UnityEngine;

public class ExplosionEff : MonoBehaviour
{
    void Start()
    {
        Destroy(this.gameObject, 0.4f); 
    }

    void Update()
    {
    }
}
