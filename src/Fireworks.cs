/*
 * Holds six two-element index arrays, one for each pair drawn from 1 to 4; OnEnable does nothing.
 */
using UnityEngine;

public class Fireworks : MonoBehaviour
{
    int[] indices1 = new int[2] { 1, 2 };
    int[] indices2 = new int[2] { 1, 3 };
    int[] indices3 = new int[2] { 1, 4 };
    int[] indices4 = new int[2] { 2, 3 };
    int[] indices5 = new int[2] { 2, 4 };
    int[] indices6 = new int[2] { 3, 4 };

    private void OnEnable()
    {
    }
}
