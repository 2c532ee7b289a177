/// <summary>
/// Chooses which drag directions MouseLock turns the view by: both, sideways or vertical.
/// </summary>
public enum RotationAxes { MouseXAndY, MouseX, MouseY }
