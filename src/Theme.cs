using UnityEngine;

/// <summary>
/// A theme button, or one of the three chosen slots; an empty slot has no name.
/// </summary>
public class Theme : MonoBehaviour
{
    public string themeName;
    public int num;
    public float influence;
    public float minInfluence, maxInfluence;

    public void ClearData()
    {
        themeName = null;
        num = 0;
        influence = 0;
    }

    /// <summary>
    /// 刷新热度，每个新的一天调用一次
    /// </summary>
    public void Updateinfluence()
    {
        influence = Random.Range(minInfluence, maxInfluence);
    }
}
