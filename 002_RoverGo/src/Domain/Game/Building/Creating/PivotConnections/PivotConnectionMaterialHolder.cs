/*
 * Holds the connection material currently chosen for new bars; BuildComponentFactory reads it when
 * it builds a connection with the current material.
 */
namespace RoverGo.Domain.Game.Building.Creating.PivotConnections
{
    public class PivotConnectionMaterialHolder
    {
        /// <summary>
        /// Holds the enum's default value until SetSelectedMaterial is called.
        /// </summary>
        private ConnectionMaterial _selectedMaterial;

        public PivotConnectionMaterialHolder()
        {
        }

        public virtual ConnectionMaterial GetSelectedMaterial()
        {
            return _selectedMaterial;
        }

        public virtual void SetSelectedMaterial(ConnectionMaterial material)
        {
            _selectedMaterial = material;
        }
    }
}
