/*
 * Lets a caller run a coroutine through Unity and read back a result. The wrapper steps the given
 * enumerator itself, passes every yielded value on to Unity so waits still happen, and remembers
 * the latest value of the requested type.
 */
using UnityEngine;
using System.Collections;

public static class MonoBehaviourExtensions
{
    /// <summary>
    /// Runs the coroutine on the behaviour and keeps the last value it yielded of type T.
    /// </summary>
    public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour passedBehaviour, IEnumerator passedRoutine)
    {
        Coroutine<T> coroutineObject = new Coroutine<T>();
        coroutineObject.coroutine = passedBehaviour.StartCoroutine(coroutineObject.InternalRoutine(passedRoutine));
        return coroutineObject;
    }

    public class Coroutine<T>
    {
        public T returnVal;
        public Coroutine coroutine;

        public IEnumerator InternalRoutine(IEnumerator passedRoutine)
        {
            while (passedRoutine.MoveNext())
            {
                object yielded = passedRoutine.Current;
                // A yielded null is never T here, so it leaves the kept value alone.
                if (yielded is T)
                {
                    returnVal = (T)yielded;
                }
                yield return yielded;
            }
        }
    }
}
