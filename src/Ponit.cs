/*
 * Holds an Assigned flag that Start clears; Update does nothing.
 */
using UnityEngine;

public class Ponit : MonoBehaviour {
      
    public bool Assigned;
    
    private void Start()
    {
        Assigned = false;
    }

    private void Update()
    {
        
    }
}
