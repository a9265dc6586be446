using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gun tables: Data/GunData/GunSettings (one row a gun) and Data/GunData/GunUpgrade (one row
/// a gun property: values for levels 0..5, coin and gem costs for levels 0..4, colon-separated).
/// </summary>
public class GunDataSettings
{
    private static Dictionary<int, GunBaseData> _gunData;
    private static Dictionary<int, TextureRegion> _bigImages = new Dictionary<int, TextureRegion>();

    private static Dictionary<int, GunBaseData> gunData
    {
        get
        {
            if (_gunData == null)
            {
                InitialData();
            }
            return _gunData;
        }
    }

    /// <summary>
    /// Null for an id with no gun (e.g. 0, no sub gun equipped).
    /// </summary>
    public static GunBaseData GetGunData(int id)
    {
        GunBaseData data;
        gunData.TryGetValue(id, out data);
        return data;
    }

    public static TextureRegion GetGunBigImageByID(int id)
    {
        TextureRegion region;
        if (!_bigImages.TryGetValue(id, out region))
        {
            string name = GetGunData(id).bigImage;
            region = ScriptableObject.CreateInstance<TextureRegion>();
            region.Init(PrefabAssetManager.Load("Local/Textures/Guns/" + name, typeof(Texture2D)) as Texture2D,
                new Shader[] { ShaderAssetManager.Load("UnlitTransparentVertexColor", typeof(Shader)) as Shader });
            region.name = name;
            _bigImages.Add(id, region);
        }
        return region;
    }

    private static void InitialData()
    {
        _gunData = new Dictionary<int, GunBaseData>();
        // Columns: id, position, category, region, discountRegion, discount, price, image.
        foreach (string[] datas in DataTable.Read("Data/GunData/GunSettings"))
        {
            GunBaseData data = new GunBaseData();
            data.gunID = int.Parse(datas[0]);
            data.position = int.Parse(datas[1]);
            data.category = (GunCategory)int.Parse(datas[2]);
            data.regionText = datas[3];
            data.startDiscountRegion = int.Parse(datas[4]);
            data.discount = int.Parse(datas[5]);
            data.price = int.Parse(datas[6]);
            data.bigImage = datas[7];
            _gunData.Add(data.gunID, data);
        }
        // Columns: id, property, values, coins, gems.
        foreach (string[] datas in DataTable.Read("Data/GunData/GunUpgrade"))
        {
            GunBaseData data = _gunData[int.Parse(datas[0])];
            GunProperty pro = (GunProperty)System.Enum.Parse(typeof(GunProperty), datas[1]);
            data.upgradePropertyValue[pro] = DataTable.Floats(datas[2]);
            data.upgradeCoinsCost[pro] = DataTable.Ints(datas[3]);
            data.upgradeGemsCost[pro] = DataTable.Ints(datas[4]);
        }
    }
}
