/// <summary>
/// Collider kinds: cube, mesh, or no collider at all.
/// </summary>
public enum ColliderType
{
	cube,
	mesh,
	none
}
