/*
 * Attributes that tag a target with one service UUID or one characteristic UUID. Guid.Parse runs
 * when the attribute instance is created, so a malformed string throws FormatException.
 */
namespace IntegraLibrary.Models;

[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class BTServiceAttribute : Attribute
{
    public BTServiceAttribute(string id) => ServiceUUID = Guid.Parse(id);

    public Guid ServiceUUID { get; }
}

[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class BTCharacteristicAttribute(string id) : Attribute
{
    public Guid CharacteristicUUID { get; } = Guid.Parse(id);
}
