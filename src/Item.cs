using UnityEngine;

/// <summary>
/// A pick-up dropped by an enemy that carried it. The player's tank takes it by touching it.
/// </summary>
public class Item : MonoBehaviour
{
    public enum ItemType
    {
        Shovel,
        Helmet,
        Clock,
        Star,
        Tank
    }

    /// <summary>
    /// One look a type, in ItemType order.
    /// </summary>
    public Sprite[] spriteItem;
    [HideInInspector] public ItemType type;

    public void Show(ItemType type, Vector3 position)
    {
        this.type = type;
        transform.position = position;
        GetComponent<SpriteRenderer>().sprite = spriteItem[(int)type];
        gameObject.SetActive(true);
    }
}
