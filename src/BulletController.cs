/// <summary>
/// A gun: fire() shoots one bullet with the same flight and hit as a rocket.
/// </summary>
public class BulletController : RocketController {
}
