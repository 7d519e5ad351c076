using UnityEngine;

/// <summary>
/// Picks the sale pack to recommend.
/// </summary>
public class SalePackRecommender : Singleton<SalePackRecommender>
{
    /// <summary>
    /// Any of the packs, at random.
    /// </summary>
    public SalePackType GetRecommendSalePack()
    {
        return (SalePackType)Random.Range((int)SalePackType.OfferPack, (int)SalePackType.Terminator + 1);
    }
}
