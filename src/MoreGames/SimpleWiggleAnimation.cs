/*
 * Every wait seconds, moves the object to a random local position within wiggleAmount of its
 * parent's origin, and does so forever.
 */
using UnityEngine;
using System.Collections;

namespace MoreGames
{
    public class SimpleWiggleAnimation : MonoBehaviour
    {
        public float wiggleAmount = 0.7f;
        public float wait = 0.7f;

        void Start()
        {
            StartCoroutine(RoutineWiggle());
        }

        IEnumerator RoutineWiggle()
        {
            while (true)
            {
                transform.localPosition = Random.insideUnitSphere * wiggleAmount;
                yield return new WaitForSeconds(wait);
            }
        }
    }
}
