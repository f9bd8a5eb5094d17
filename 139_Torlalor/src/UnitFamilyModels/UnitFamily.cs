/*
 * Holds one unit family: its Id, the Id of its default unit, its units, and whether it is visible,
 * all set by the constructor.
 */
using Torlalor.INSITE.CCL.UnitOfMeasure;

namespace UnitFamilyModels
{
    internal class UnitFamily : IUnitFamily
    {
        public UnitFamily(int id, int defaultUnitId, IUnits units, bool isVisible)
        {
            this.Id = id;
            this.DefaultUnitId = defaultUnitId;
            this.Units = units;
            this.IsVisible = isVisible;
        }

        /// <summary>
        /// Id cannot change after construction, while the other properties can still be reassigned
        /// inside the assembly.
        /// </summary>
        public int Id { get; private set; }

        public int DefaultUnitId { get; internal set; }

        public IUnits Units { get; internal set; }

        public bool IsVisible { get; internal set; }
    }
}
