using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Fires every frame while any key is held, not once per press.
/// </summary>
public class AnyKeyStart : MonoBehaviour
{
    public UnityEvent toDO;
    void Update()
    {
        if (Input.anyKey){
            toDO.Invoke();
        }
    }
}
