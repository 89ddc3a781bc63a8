/*
 * Lets code that only knows ICoroutiner start and stop coroutines by forwarding both calls to this
 * MonoBehaviour.
 */
namespace RoverGo.UI.Common {
    using System.Collections;
    using RoverGo.App.Shared.Coroutines;
    using UnityEngine;

    public class Coroutiner : MonoBehaviour, ICoroutiner
    {
        Coroutine ICoroutiner.StartCoroutine(IEnumerator routine) => base.StartCoroutine(routine);

        void ICoroutiner.StopCoroutine(Coroutine coroutine) => base.StopCoroutine(coroutine);
    }
}
