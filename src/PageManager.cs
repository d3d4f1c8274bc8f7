/*
 * Splits stage numbers 1 to N, where N is the current map's stage count, into pages of 30. It then
 * fills 30 scene slots named Stage1 to Stage30 from the chosen page: it sets each slot's StageNo,
 * Mybutton and label, then calls MakeButton. prevCheck and nextCheck tell SwipeController whether
 * paging back or forward is allowed.
 */
using DataManager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PageManager : MonoBehaviour
{
    List<List<int>> list = new List<List<int>>();
    List<int> sublist = new List<int>();
    int currentPage;
    public bool prevCheck;
    public bool nextCheck;
    public void NextMap()
    {
        MakeMap(1);
    }
    public void PrevMap()
    {
        MakeMap(2);
    }
    // Start is called before the first frame update
    void Start()
    {
        MakePage();
        MakeMap(0);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The argument is a command: 0 means the first page, 1 the next and 2 the previous. Any other
    /// value is used as the page number itself.
    /// </summary>
    void MakeMap(int page)
    {
        switch (page)
        {
            case 0:
                page = 1;
                break;
            case 1:
                page = currentPage + 1;
                break;
            case 2:
                page = currentPage - 1;
                break;
        }
        currentPage = page;
        prevCheck = page == 1 ? false : true;
        // For example, with 65 stages the pages hold 30, 30 and 5 stages; page 3 has no next page
        // and page 1 has no previous one.
        nextCheck = page >= list.Count ? false : true;

        StageSelectManager StageSelect;
        int l = page - 1;
        for (int n = 1; n <= 30; n++)
        {
            StageSelect = GameObject.Find("Stage" + n).GetComponent<StageSelectManager>();
            // Slots past the end of the page get Mybutton false, so MakeButton hides them; on a
            // 5-stage page, Stage6 to Stage30 are hidden.
            if (list[l].Count >= n)
            {
                StageSelect.Mybutton = true;
                StageSelect.StageNo = list[l][n - 1];
                GameObject.Find("Stage" + n + "/StageText").GetComponent<Text>().text = (list[l][n - 1]).ToString();
            }
            else
            {
                StageSelect.Mybutton = false;
            }
            StageSelect.MakeButton();
        }
    }

    void MakePage()
    {
        StagePref Pref = new StagePref();
        // l is the position within the current page; it is reset to 0 after the 30th entry and
        // then incremented back to 1.
        int l = 1;
        int total = Pref.GetMapIdCountStage;
        for (int i = 1; i <= total; i++)
        {
            if (l <= 30)
            {
                sublist.Add(i);

                if (l == 30)
                {
                    l = 0;
                    list.Add(sublist);
                    sublist = new List<int>();
                }
                else if (i == total)
                {
                    list.Add(sublist);
                }
                l++;
            }
        }
    }
}
