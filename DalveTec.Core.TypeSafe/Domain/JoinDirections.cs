/*
 * Names the two sides, Left and Right, a join can take.
 */
namespace DalveTec.Core.TypeSafe.Domain
{
    public enum JoinDirections { Left, Right }
}
