/*
 * Base for a shop column: it holds a component's upgrade collections and lets each subclass choose
 * a fixed image name, an image derived from the current ComponentLevels, and whether to show a
 * counter and its value.
 */
using System.Collections.Generic;

namespace RoverGo.Domain.Upgrades
{
    public abstract class UpgradeColumn
    {
        protected UpgradeColumn(IList<UpgradeCollection> upgradeCollections)
        {
            UpgradeCollections = upgradeCollections;
        }

        public IList<UpgradeCollection> UpgradeCollections { get; set; }

        public abstract string ImageName { get; }
        /// <summary>
        /// The default ignores the levels; columns whose image changes with upgrades override it.
        /// </summary>
        public virtual string GetImageName(CoreObjects.Players.ComponentLevels levels)
        {
            return ImageName;
        }

        public abstract bool HasCounter { get; }
        public virtual int GetCounterValue(CoreObjects.Players.ComponentLevels levels)
        {
            return 0;
        }
    }
}
