/*
 * Keeps an ordered list of LastScene entries and a current index that starts at -1 and follows the
 * end of the list as entries are appended.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace EscapeEngine.UILogic
{
    public class TransitionController
    {
        private List<LastScene> transitionList;
        private int currentIndex;

        public TransitionController()
        {
            transitionList = new List<LastScene>();
            currentIndex = -1;
        }

        public void SetLastScene(LastScene lastScene)
        {
            // After every add the index equals Count - 1, so this test always passes and each call
            // appends. For example, after two adds the index is 1 and Count - 1 is 1.
            if (currentIndex == -1 || currentIndex >= transitionList.Count - 1)
            {
                transitionList.Add(lastScene);
                currentIndex++;
            }
        }

        /// <summary>
        /// Scans from the end and returns the index of the last entry that isn't LastScene.Default,
        /// or -1 when the list is empty or holds only Default.
        /// </summary>
        private int GetLastFreeCellIndex()
        {
            for (int i = transitionList.Count - 1; i >= 0; i--)
            {
                if (transitionList[i] != LastScene.Default)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
