using System;
using RoverGo.UI.Common;
using TMPro;
using UnityEngine;

namespace RoverGo.UI.Game.DivisionStatistics
{
    /// <summary>
    /// The division's statistics panel; it shows how long the season still runs.
    /// </summary>
    public class DivisionInfoUI : MonoBehaviour
    {
        public TextMeshProUGUI RemainingShareTimeText;

        public void UpdateRemainingShareTime(TimeSpan remainingTime)
        {
            RemainingShareTimeText.text = Utils.FormatRemainingTime(remainingTime);
        }
    }
}
