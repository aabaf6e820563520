/*
 * Moves this object to the end of its parent's children each time it is enabled, so UI draws it
 * over its siblings.
 */
using UnityEngine;

public class BringToFront : MonoBehaviour
{
    void OnEnable()
    {
        transform.SetAsLastSibling();
    }
}
