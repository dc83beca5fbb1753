/*
 * Destroys its GameObject whenever this component or its object gets disabled.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    void OnDisable()
    {
        Destroy(gameObject);
    }
}
