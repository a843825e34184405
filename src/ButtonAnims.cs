using UnityEngine;

/// <summary>
/// A page's buttons: slides all of its MoveUIBase items in or out together.
/// </summary>
public class ButtonAnims : MonoBehaviour {

    public MoveUIBase[] _items;

    public void CallAllAnims()
    {
        for (int i = 0; i < _items.Length; i++)
        {
            _items[i].CallStart();
        }
    }

    public void ReverseAll()
    {
        for (int i = 0; i < _items.Length; i++)
        {
            _items[i].Reverse();
        }
    }
}
