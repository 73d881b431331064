/// <summary>
/// The game's shared enums. The code casts both to and from int, so the values keep this order:
/// Sphere 0..4, and Enemy 0..4, one kind of enemy per element.
/// </summary>
public class MyType
{
    public enum Sphere { Fire, Water, Plant, Light, Darkness }
    public enum Enemy { Fire, Water, Plant, Light, Darkness }
}
