/*
 * Empty CachedMonoBehaviour subclass declaring only a parameterless constructor.
 */
using UnityEngine;

public class ViewContainerObject : CachedMonoBehaviour {
    public ViewContainerObject() {
    }
}
