// Stand-in for the EaseTools UI tweening package (EaseTools): scales an object in.
using System.Collections;
using UnityEngine;

namespace EaseTools
{
    public class EaseUI : MonoBehaviour
    {
        public float duration = 0.3f;

        /// <summary>
        /// Grows localScale from 0 to 1 over the duration, in scaled time.
        /// </summary>
        public void ScaleIn()
        {
            StartCoroutine(Scale());
        }

        IEnumerator Scale()
        {
            float start = Time.time;
            for (float t = 0; t < 1; t = (Time.time - start) / duration)
            {
                transform.localScale = new Vector3(t, t, 1);
                yield return null;
            }
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
