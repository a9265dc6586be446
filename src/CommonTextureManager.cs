using com.lantevan.shop;

/// <summary>
/// Shared coin, diamond and shop goods images (placeholder regions named coin_i, diamond_i,
/// goods_&lt;type&gt;_i).
/// </summary>
public static class CommonTextureManager
{
    public static TextureRegion GetCoinImage(int index)
    {
        return TextureRegion.Placeholder("coin_" + index);
    }

    public static TextureRegion GetDiamondImage(int index)
    {
        return TextureRegion.Placeholder("diamond_" + index);
    }

    public static TextureRegion GetGoodsImage(CommodityType type, int index)
    {
        return TextureRegion.Placeholder("goods_" + type + "_" + index);
    }
}
