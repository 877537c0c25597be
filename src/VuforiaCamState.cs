/// <summary>States <c>VuforiaCamState</c> of the device camera: NONE (off, the visor's camera shows the body), MARKERLESS (augmented reality)</summary>
public enum VuforiaCamState
{
    NONE,
    MARKERLESS
}
