/*
 * Builds the store grid. The first CreateStorePurchase call instantiates one prefab per item under
 * this transform, initializes each tile and plays its pop-in. Later calls only replay the pop-in
 * on the tiles already made and ignore the new list. Calculate trims a list to ElementMaxCount
 * before handing it to the board.
 */
using System.Collections.Generic;
using UnityEngine;
using GalroVan.Models;

public class StorePurchaseBoard : MonoBehaviour
{
    [SerializeField]
    public int ElementMaxCount;

    [SerializeField]
    private GameObject m_PrefabStorePurchase;

    private bool m_bInitalized = false;

    /// <summary>
    /// Holds the tiles from the first call so later calls can replay their pop-in.
    /// </summary>
    private List<StorePurchaseComponent> m_CreatedComponents = new List<StorePurchaseComponent>();

    public void CreateStorePurchase(List<StorePurchaseItem> items)
    {
        if (false == m_bInitalized)
        {
            m_bInitalized = true;

            foreach (var item in items)
            {
                var instantiatedStorePurchaseComponent = Instantiate(m_PrefabStorePurchase, this.transform);
                var storePurchaseComponent = instantiatedStorePurchaseComponent.GetComponent<StorePurchaseComponent>();
                storePurchaseComponent.Initailize(item);
                storePurchaseComponent.OnActivated();

                m_CreatedComponents.Add(storePurchaseComponent);
            }
        }
        else
        {
            foreach(var createdComponent in m_CreatedComponents)
            {
                createdComponent.OnActivated();
            }
        }
    }
}

public static class StorePurchaseExtension
{
    /// <returns>Created count.</returns>
    public static int Calculate(this StorePurchaseBoard board, List<StorePurchaseItem> items)
    {
        int limitedCreateCount = board.ElementMaxCount;

        List<StorePurchaseItem> willInstanceItems = new List<StorePurchaseItem>();
        // Takes the smaller of the cap and the list size. A cap of 8 with 5 items creates 5, and a
        // cap of 4 with 10 items creates the first 4.
        int instanceCount = limitedCreateCount <= items.Count ? limitedCreateCount : items.Count;
        willInstanceItems.AddRange(items.GetRange(0, instanceCount));

        board.CreateStorePurchase(willInstanceItems);

        // The count is returned even when the board already existed and created nothing.
        return instanceCount;
    }
}
