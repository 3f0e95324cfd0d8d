/*
 * One wave of units: the constructor turns each UnitInfo into a UK with VK.B, in input order; the
 * parameterless constructor leaves units null.
 */
using JetBrains.Annotations;

namespace A
{
    [GameCore.GameData]
    public sealed class XK
    {
        [NotNull]
        public UK[] units;

        public XK()
        {
        }

        public XK([NotNull] System.Collections.Generic.IEnumerable<UnitInfo> units)
        {
            this.units = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(units, unit => unit.B()));
        }
    }
}
