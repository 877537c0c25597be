/// <summary>States <c>VuforiaCamState</c> of the device camera as Vuforia uses it</summary>
/// <remarks>NONE: the device camera is off and the visor shows the body with its own camera
/// (noAR). MARKERLESS: augmented reality: the device camera runs and the body stands on a marker,
/// the printed one (marker2) or the one that the user defines (marker1).
/// See <see cref="AugmentedRealityActivity.camState"/>.</remarks>
public enum VuforiaCamState
{
    NONE,
    MARKERLESS
}
