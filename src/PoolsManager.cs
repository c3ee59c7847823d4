using UnityEngine;

/// <summary>
/// The pools of map cells, shots, tanks and items, made from the templates set in the scene.
/// </summary>
public class PoolsManager : MonoBehaviour
{
    public GameObject cellPrefab, bulletPrefab, tankPrefab, itemPrefab;

    private ObjectPool cellMapPool, bulletPool, tankPool, itemPool;

    void Awake()
    {
        cellMapPool = new ObjectPool(cellPrefab);
        bulletPool = new ObjectPool(bulletPrefab);
        tankPool = new ObjectPool(tankPrefab);
        itemPool = new ObjectPool(itemPrefab);
    }

    public ObjectPool CellMapPool
    {
        get { return cellMapPool; }
    }

    public ObjectPool BulletPool
    {
        get { return bulletPool; }
    }

    public ObjectPool TankPool
    {
        get { return tankPool; }
    }

    public ObjectPool ItemPool
    {
        get { return itemPool; }
    }
}
