/// <summary>
/// Which rigidbody velocities to serialize: only linear, only angular, or all.
/// </summary>
public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}
