/*
 * Hands out new gallery item views and offers a call to clear gallery objects.
 */
using RoverGo.App.Game.Gallery.UI;

namespace RoverGo.App.Game.Gallery.Populating
{
    public interface IGalleryObjectsInstantiater
    {
        IRoverGalleryItemUI InstantiateGalleryObject();
        void ClearGalleryObjects();
    }
}
