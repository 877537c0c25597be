using UnityEngine;

/// <summary>Component <c>MyUIButtonColor</c> of a button of the interface (the thumb of the visor's zoom slider)</summary>
/// <remarks>The visor's GUI only holds it (<see cref="Visor3DGUI.zoom_slider_drag"/>); nothing calls it.</remarks>
public class MyUIButtonColor : MonoBehaviour
{
}
