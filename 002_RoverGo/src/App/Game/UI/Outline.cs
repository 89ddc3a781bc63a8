using UnityEngine;

namespace RoverGo.App.Game.UI
{
    /// <summary>
    /// Outline drawn around a part while it is enabled.
    /// </summary>
    public class Outline : MonoBehaviour
    {
    }
}
