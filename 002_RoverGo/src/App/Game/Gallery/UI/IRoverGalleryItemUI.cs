/*
 * One gallery entry's view: it takes a rover image as a Texture2D, can hide its add button or
 * destroy itself, and raises save, delete and select requests.
 */
using System;
using UnityEngine;

namespace RoverGo.App.Game.Gallery.UI
{
    public interface IRoverGalleryItemUI
    {
        void SetRoverImage(Texture2D imageAsTexture);
        event EventHandler SaveCurrentRoverRequested;
        void HideAddButton();
        void Destroy();
        event EventHandler DeleteRequested;
        event EventHandler SelectRoverRequested;
    }
}
