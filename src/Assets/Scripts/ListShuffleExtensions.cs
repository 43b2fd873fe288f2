using UnityEngine;
using System.Collections.Generic;

public static class ListShuffleExtensions {

    // Mélange une liste (pioches, cartes sélectionnées) avec le Random de Unity
    public static void Shuffle<T>(this IList<T> list) {
        for (int i = list.Count - 1; i > 0; i--) {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
