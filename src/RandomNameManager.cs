/*
 * Builds a random title from one entry of each of three word lists in fixed order, and picks one
 * noun from a fourth; Random.Range's exclusive upper bound keeps every index inside its list.
 */
using UnityEngine;

/// <summary>
/// Random article titles and the nouns of the found-inspiration event.
/// </summary>
public class RandomNameManager : MonoBehaviour
{
    string[] times = { "那年", "深夜", "雨后", "十年后", "最后一天" };
    string[] places = { "小镇", "老街", "海边", "城市", "山里" };
    string[] endings = { "的秘密", "的故事", "的来信", "的陌生人", "的约定" };
    string[] nouns = { "故事构思", "人物原型", "故事结局", "写作素材", "标题灵感" };

    public string GetArticleName()
    {
        return times[Random.Range(0, times.Length)] + places[Random.Range(0, places.Length)] + endings[Random.Range(0, endings.Length)];
    }

    public string GetNoun()
    {
        return nouns[Random.Range(0, nouns.Length)];
    }
}
