/*
 * Serializable save state for one playthrough. The field initialisers are the values a new game
 * starts with, and the managers share its lists by reference.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class GameData
{

    public string name="默认存档";
    public string penName = "BelroNia";
    public long money;
    public int year=1,month=1,day=1;
    public List<Article> listArticle = new List<Article>();
    public int totalArticles;
    /// <summary>
    /// Twelve slots, matching the per-article account array built in ArticleManager.
    /// </summary>
    public Account[] accounts=new Account[12];
    public int fans;
    /// <summary>
    /// Kept equal to the unread messages by EmailManager.RefreshUnread.
    /// </summary>
    public int unread;
    public int writingAbility = 10;
    public int inspiration=20;
    public List<Email> listEmail = new List<Email>();
    public List<OwnGood> listOwnGood = new List<OwnGood>();
    public List<OwnGood> listOwnHouse = new List<OwnGood>();
    public List<OwnGood> listOwnPet = new List<OwnGood>();
    public bool isAnimalStop;
    public int capacity;
    public bool unlock10W;
    public bool unlock30W;
    public bool unlockMilion;
    public bool FirstTime = true;
}
