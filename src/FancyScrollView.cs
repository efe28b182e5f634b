/*
 * Fills the map and skin scroll views with blank sprites. A scene component gives its view one
 * Image cell per sprite. UpdateSelection enlarges the chosen cell and saves its index to
 * PlayerPrefs. The map view also calls MapMenu.Instance.checkUpdate when the saved map choice
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FancyScrollView
{
    public class Example04Scene : MonoBehaviour { }

    public class Example05Scene : MonoBehaviour { }

    // One cell a sprite, each an Image child; the selected cell stands larger.
    public class CellScrollView : MonoBehaviour
    {
        public void UpdateContents(Sprite[] spriteArray)
        {
            foreach (Sprite sprite in spriteArray)
            {
                // Cells are appended and never cleared. Two calls with three sprites each leave
                // six cells, cell0 to cell5.
                var cell = new GameObject("cell" + transform.childCount);
                cell.transform.SetParent(transform);
                cell.AddComponent<Image>().sprite = sprite;
            }
        }

        protected void select(int index)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // The chosen cell gets scale 1.2 and every other cell gets 1. An index outside the
                // cells leaves all of them at 1.
                transform.GetChild(i).localScale = Vector3.one * (i == index ? 1.2f : 1f);
            }
        }
    }

    public class Example06ScrollView : CellScrollView
    {
        public void UpdateSelection(int index)
        {
            select(index);
            PlayerPrefs.SetInt("mapScrollerIndex", index);
            // The stored choice is compared before it is overwritten. A missing key reads 0, so
            // picking 0 first counts as no change and MapMenu is not told.
            bool isChanged = PlayerPrefs.GetInt("mapIndexSelect") != index;
            PlayerPrefs.SetInt("mapIndexSelect", index);
            PlayerPrefs.Save();
            if (isChanged)
            {
                MapMenu.Instance.checkUpdate();
            }
        }
    }

    public class Example06Scene : MonoBehaviour
    {
        public Example06ScrollView scrollView;

        /// <summary>
        /// Lower-case start is not the Start message the engine sends, so it runs only when
        /// something calls it.
        /// </summary>
        public void start()
        {
            scrollView.UpdateContents(MapMenu.Instance.mapSpriteArray);
        }
    }

    public class Example07ScrollView : CellScrollView
    {
        public void UpdateSelection(int index)
        {
            select(index);
            PlayerPrefs.SetInt("skinScrollerIndex", index);
            PlayerPrefs.Save();
        }
    }

    public class Example07Scene : MonoBehaviour
    {
        public Example07ScrollView scrollView;
        public Sprite[] skinSpriteArray;

        /// <summary>
        /// Like the map scene, this runs only when called directly.
        /// </summary>
        public void start()
        {
            scrollView.UpdateContents(skinSpriteArray);
        }
    }
}
