// Stand-in for LaireonFramework's character carousel: the list of cards it turns through, by default its child objects.
using System.Collections.Generic;
using UnityEngine;

namespace LaireonFramework
{
    public class CharacterCarousel : MonoBehaviour
    {
        public List<Transform> elementList = new List<Transform>();

        void Awake()
        {
            if (elementList.Count == 0)
                foreach (Transform child in transform) elementList.Add(child);
        }
    }
}
