/*
 * Walkthrough book picker. Clicking an unlocked book selects it, saves the choice and opens the
 * book view. A locked book opens a dialog whose button string, "Buy" or "Shop", matches a method
 * here. Buy spends the coins for the book held in saveItem, unlocks it and opens it. bookList and
 * pages are parallel arrays indexed by book id.
 */
using UnityEngine;

public class WalkThroungh : MonoBehaviour {
    public BookItem[] bookList;
    public GameObject[] pages;
    public int nowId;
    public UITween booktween;
    /// <summary>
    /// The locked book the player chose to pay for; it is set only when the coins cover the price.
    /// </summary>
    BookItem saveItem;
    void Start()
    {
        GoogleAnalyticsV4.getInstance().LogEvent("OpenWalkThroungh", Application.loadedLevelName, "money", (long)Main.Sington().coins);
        for (int i = 0; i < bookList.Length;i++ )
        {
            bookList[i].GetComponent<tk2dUIItem>().OnClickUIItem += OnClickBook;
        }
        // Falls back to the nowId set in the inspector when no choice has been saved.
        nowId = PlayerPrefs.GetInt("nowchooseBook",nowId);
        Choose();
    }

    void OnClickBook(tk2dUIItem evt)
    {
        BookItem book = evt.GetComponent<BookItem>();
        // Any isunlock value other than 1 counts as locked.
        if (book.isunlock!=1)
        {
            if (Main.Sington().coins>=book.money)
            {
                saveItem = book;
                Dialog.AddCenterInfo(this.gameObject, "Do you want to spend " + book.money+"\ncoins to unlock and open\nthis walkthrough book?", "Buy", 0.22f, false, string.Empty);
            }
            else
            {
                Dialog.AddCenterInfo(this.gameObject, "Not enough coins!\nDo you want to buy some?", "Shop", 0.22f, false, string.Empty);
            }
        }else
        {
            nowId = book.id;
            PlayerPrefs.SetInt("nowchooseBook", nowId);
            Choose();
            booktween.Show();
        }
    }

    void Buy()
    {
        Main.Sington().Play2DSound("BuyBook", 1, 1, 0);
        Main.Sington().ChangeCoin(-saveItem.money);
        saveItem.SetUnLock();
        nowId = saveItem.id;
        Choose();
        booktween.Show();
    }
    void Shop()
    {
        GameObject obj=(GameObject)Instantiate(Resources.Load("Shop"));
        obj.transform.parent = this.transform;
        obj.transform.localPosition=new Vector3(0,0,3);
    }

    void CloseBook()
    {
        booktween.Hide();
    }

    void Close()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Deselects every book and hides every page, then shows the one at nowId. nowId must be a
    /// valid index in both arrays.
    /// </summary>
    void Choose()
    {
        for (int i = 0; i < bookList.Length; i++)
        {
            bookList[i].SetNoChose();
            pages[i].gameObject.SetActive(false);
        }
        pages[nowId].gameObject.SetActive(true);
        bookList[nowId].SetChose();
    }
}
