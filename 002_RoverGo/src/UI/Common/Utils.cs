/*
 * Shared UI helpers covering child traversal, coroutine tweens for alpha and colour, delayed
 * actions and easing curves. They also format times, money, percentages and ordinals, and show a
 * loading spinner. Fades and delays run as coroutines on the MonoBehaviour passed in, so they stop
 * when that behaviour is disabled or destroyed. Anim is the frame loop that the fades and
 * IterativeButton build on, and a static table keeps at most one fade per target.
 */
namespace RoverGo.UI.Common {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using RoverGo.CoreObjects.Players;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public static class Utils {

        /// <summary>
        /// Maps each faded target to its running fade and the behaviour that started it; a new fade
        /// on the same target stops and replaces the entry. Being static, it is shared across
        /// scenes.
        /// </summary>
        private static Dictionary<object, (MonoBehaviour sender, Coroutine anim)> _fadeAnims = new Dictionary<object, (MonoBehaviour sender, Coroutine anim)>();

        public delegate void ChildHandler(GameObject child);

        /// <summary>
        /// Non-recursive calls handle the root and its direct children; recursive calls handle the
        /// whole subtree.
        /// </summary>
        public static void IterateChildren(GameObject gameObject, ChildHandler childHandler, bool recursive = false) {
            DoIterate(gameObject, childHandler, recursive);
        }

        /// <summary>
        /// Calls the handler on the root and on each direct child; recursive calls handle each
        /// child as their own root, so every nested object is handled once.
        /// </summary>
        static void DoIterate(GameObject gameObject, ChildHandler childHandler, bool recursive) {
            childHandler(gameObject);

            foreach (Transform childTransform in gameObject.transform) {
                if (recursive) {
                    DoIterate(childTransform.gameObject, childHandler, true);
                } else {
                    childHandler(childTransform.gameObject);
                }
            }
        }

        /// <summary>
        /// Fade out image.
        /// </summary>
        /// <param name="target">Target image.</param>
        /// <param name="duration">Duration in seconds.</param>
        /// <param name="callback">Callback when animation successfully completes.</param>
        public static void FadeOutColorAlpha(this MonoBehaviour sender, object target, float duration = 0.5f, Action callback = null) {
            sender.FadeColorAlpha(target, duration, false, callback);
        }

        /// <summary>
        /// Fade in image.
        /// </summary>
        /// <param name="target">Target image.</param>
        /// <param name="duration">Duration in seconds.</param>
        public static void FadeInColorAlpha(this MonoBehaviour sender, object target, float duration = 0.5f, float targetValue = 1f) {
            sender.FadeColorAlpha(target, duration, true, null, targetValue);
        }

        /// <summary>
        /// Fade image alpha in or out.
        /// </summary>
        /// <param name="target">Target image.</param>
        /// <param name="duration">Duration in seconds.</param>
        public static void FadeColorAlpha(this MonoBehaviour sender, object target, float duration = 0.5f, bool fadeIn = true,  Action callback = null, float targetValue = 1f) {
            // Only Image, SpriteRenderer and TextMeshProUGUI are faded; any other target returns
            // without effect and without running the callback.
            float? origValue = null;
            if (target is Image) {
                origValue = (target as Image).color.a;
            } else if (target is SpriteRenderer) {
                origValue = (target as SpriteRenderer).color.a;
            } else if (target is TextMeshProUGUI) {
                origValue = (target as TextMeshProUGUI).color.a;
            } else {
                return;
            }

            if (origValue.HasValue) {
                // A fade already running on this target is cancelled, so two coroutines never
                // fight over its alpha.
                if (_fadeAnims.ContainsKey(target)) {
                    // The fade is stopped on the behaviour that started it.
                    _fadeAnims[target].sender.StopCoroutine(_fadeAnims[target].anim);
                    _fadeAnims.Remove(target);
                }

                // When sender is inactive the old fade is still cancelled but no new one starts,
                // so the alpha stays where it was and the callback never runs.
                if (sender.isActiveAndEnabled) {
                    _fadeAnims.Add(target, (sender, sender.StartCoroutine(Anim(duration, ratio => {
                        // The end alpha is targetValue for a fade in and 0 for a fade out: a fade
                        // in with targetValue 0.5 from alpha 0 ends at 0.5.
                        var newAlpha = Mathf.Lerp(origValue.Value, (fadeIn ? 1f : 0f) * targetValue, EaseInOut(ratio));
                        if (target is Image) {
                            var col = (target as Image).color;
                            col.a = newAlpha;
                            (target as Image).color = col;
                        } else if (target is SpriteRenderer) {
                            var col = (target as SpriteRenderer).color;
                            col.a = newAlpha;
                            (target as SpriteRenderer).color = col;
                        } else if (target is TextMeshProUGUI) {
                            var col = (target as TextMeshProUGUI).color;
                            col.a = newAlpha;
                            (target as TextMeshProUGUI).color = col;
                        }
                    }, () => {
                        if (callback != null) {
                            callback();
                        }
                    }))));
                }
            }
        }

        public static void DelayedAction(this MonoBehaviour sender, float delay, Action action) {
            // activeSelf is checked here and again after the wait, so an object deactivated in
            // between skips the action.
            if (sender.gameObject.activeSelf) {
                sender.StartCoroutine(DoDelayedAction(sender.gameObject, action, delay));
            }
        }

        private static IEnumerator DoDelayedAction(GameObject sender, Action action, float delay) {
            yield return new WaitForSeconds(delay);
            if (sender.activeSelf) {
                action();
            }
        }

        /// <summary>
        /// Gens the animation IENumerator.
        /// </summary>
        /// <returns>The animation IE numerator.</returns>
        /// <param name="duration">Duration in seconds.</param>
        /// <param name="fn">Ratio of the animation between 0 and 1.</param>
        /// <param name="callback">Callback when animation successfully completes.</param>
        public static IEnumerator Anim(float duration, Action<float> fn, Action callback = null) {
            // Elapsed time grows by Time.deltaTime each frame, so the tween follows frame timing
            // and Time.timeScale.
            var lasted = 0f;
            while (lasted < duration) {
                lasted = lasted + Time.deltaTime;
                // Clamped so the last call always gets ratio 1: with duration 0.5 and 0.2 s
                // frames, fn sees 0.4, 0.8 and 1.
                var ratio = System.Math.Min(1, lasted / duration);
                fn(ratio);

                yield return null;
            }

            // Runs the frame after the final fn call; with a duration of 0 or less, fn is never
            // called and the callback runs at once.
            if (callback != null) {
                callback();
            }
        }

        /// <summary>
        /// Quadratic ease-in-out: 0.25 gives 0.125, 0.5 gives 0.5 and 0.75 gives 0.875.
        /// </summary>
        public static float EaseInOut(float ratio) {
            if (ratio < 0.5f) {
                return Mathf.Pow(ratio * 2, 2) / 2;
            } else {
                var newLasted = (ratio - 0.5f) * 2;
                return ((1 - Mathf.Pow(1 - newLasted, 2)) / 2) + 0.5f;
            }
        }

        /// <summary>
        /// Quadratic up to 0.5, then linear; both halves meet at 0.5, and 0.25 gives 0.125.
        /// </summary>
        public static float EaseIn(float ratio) {
            if (ratio > 0.5f) {
                return ratio;
            } else {
                return Mathf.Pow(ratio * 2, 2) / 2;
            }
        }

        /// <summary>
        /// Linear up to 0.5, then the eased second half: 0.75 gives 0.875.
        /// </summary>
        public static float EaseOut(float ratio) {
            if (ratio < 0.5f) {
                return ratio;
            } else {
                return ((1 - Mathf.Pow(1 - (ratio - 0.5f) * 2, 2)) / 2) + 0.5f;
            }
        }

        public static string FormatRemainingTime(TimeSpan duration) {
            var result = string.Empty;
            // Over one hour it shows whole hours and the minutes part, so 2 h 5 min 30 s gives 2h
            // 5min; exactly one hour falls through and gives 60min 0s.
            if (duration.TotalHours > 1) {
                result = string.Format("{0}h {1}min", Mathf.FloorToInt((float)duration.TotalHours), duration.Minutes);
            } else {
                var remainedMinutes = Mathf.FloorToInt((float)duration.TotalMinutes);
                var remainedSeconds = duration.Seconds;

                // Negative spans, such as an expired countdown, clamp each part to 0 and give 0min
                // 0s.
                result = string.Format("{0}min {1}s",
                    remainedMinutes < 0 ? "0" : remainedMinutes.ToString(), remainedSeconds < 0 ? "0" : remainedSeconds.ToString());
            }

            return result;
        }

        public static string FormatPercentage(double value) {
            // Pattern 1 puts the % sign right after the number and the minus sign before it: 0.25
            // gives 25% and -0.25 gives -25%.
            return value.ToString("P0", new System.Globalization.NumberFormatInfo() { PercentPositivePattern = 1, PercentNegativePattern = 1 });
        }

        public static string FormatToSeconds(TimeSpan? timeSpan) {
            if (!timeSpan.HasValue) {
                return "-";
            }

            // Two decimals plus s: 12.5 seconds gives 12.50s, and a missing value gives -.
            return timeSpan.Value.TotalSeconds.ToString("F2") + "s";
        }

        public static string FormatMoney(int money) {
            // No separators or decimals: 1500 gives $1500.
            return "$" + money;
        }

        public static string FormatTimeOfBestDriveOfPlayer(Player player) {
            TimeSpan? timeOfBestDrive = null;
            if (player.BestDrive != null) {
                timeOfBestDrive = player.BestDrive.ElapsedTime;
            }

            return FormatToSeconds(timeOfBestDrive);
        }

        public static string AddOrdinal(int num)
        {
            // Zero and negative numbers get no suffix.
            if (num <= 0) {
                return num.ToString();
            }

            // Endings 11, 12 and 13 take th before the last-digit rule runs, so 112 gives 112th
            // rather than 112nd.
            switch(num % 100)
            {
                case 11:
                case 12:
                case 13:
                    return num + "<size=25>th</size>";
            }

            // 21 gives 21st and 42 gives 42nd; each suffix is wrapped in a TextMesh Pro size tag.
            switch(num % 10)
            {
                case 1:
                    return num + "<size=25>st</size>";
                case 2:
                    return num + "<size=25>nd</size>";
                case 3:
                    return num + "<size=25>rd</size>";
                default:
                    return num + "<size=25>th</size>";
            }
        }

        public static string Bold(this string text, bool bold) {
            // Adds TextMesh Pro size and bold tags only when bold is true.
            return bold ? ("<size=20><b>" + text + "</b></size>") : text;
        }

        public static void ShowLoadingSpinner()
        {
            // GameObject.Find only finds active objects, so an inactive spinner leads to a new
            // instance.
            var canvas = GameObject.Find("SpinnerCanvas");
            if (canvas == null)
            {
                canvas = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/SpinnerCanvas"));
            }
            // Renamed so the new instance drops the (Clone) suffix and later Find calls match it.
            canvas.name = "SpinnerCanvas";
        }
    }
}
