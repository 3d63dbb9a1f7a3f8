/*
 * A view with no behavior beyond the base View.
 */
using UnityEngine;

public class EmptyView : View {

    public EmptyView()
    {
    }
}
