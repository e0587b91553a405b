/*
 * Holds one mail message's text and read flag, and links it to its row in the mail list UI through
 * SetRect and GetRect.
 */
using UnityEngine;

public class Email
{
    public string addresser;
    public string title;
    public string time;
    public string content;
    
    /// <summary>
    /// Read by EmailManager to bold the row and keep the unread counter.
    /// </summary>
    public bool unread = true;
    Transform transEmail;
    public Email(string addresser,string title,string time,string content,bool unread)
    {
        this.addresser = addresser;
        this.title = title;
        this.time = time;
        this.content =content;
        this.unread = unread;
    }

    void Start()
    {
        
    }

    void Update()
    {

    }
    public void SetRect(Transform rectEmail)
    {
        transEmail = rectEmail;
    }
    public Transform GetRect()
    {
        return transEmail;
    }
}
