/*
 * Mirrors Unity's coroutine start and stop calls; the returned Coroutine handle is what
 * StopCoroutine takes.
 */
using System.Collections;
using UnityEngine;

namespace RoverGo.App.Shared.Coroutines
{
    public interface ICoroutiner
    {
        Coroutine StartCoroutine(IEnumerator routine);
        void StopCoroutine(Coroutine coroutine);
    }
}
