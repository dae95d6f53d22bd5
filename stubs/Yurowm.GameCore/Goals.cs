// Stand-in for the match-three engine's level goals and the chip colours their counters show.
using UnityEngine;
using UnityEngine.UI;

namespace Yurowm.GameCore
{
    public interface ILevelGoal
    {
    }

    /// <summary>The level screen's counter of one goal.</summary>
    public class TargetCounter : MonoBehaviour
    {
    }

    public enum ItemColor
    {
        Red,
        Green,
        Blue,
        Yellow,
        Purple,
        Orange
    }

    /// <summary>Tints its Image with a chip colour.</summary>
    public class SetSpriteColor : MonoBehaviour
    {
        public void SetColor(ItemColor color)
        {
            Color[] colors = { Color.red, Color.green, Color.blue, Color.yellow, new Color(0.5f, 0, 1), new Color(1, 0.5f, 0) };
            GetComponent<Image>().color = colors[(int)color];
        }
    }
}
