/*
 * Builds a horizontal row of tabs inside a scroll view, one per preview item, with the selected
 * company's items placed first and highlighted. Tabs are built only when none exist, unless the
 * shared fromRow flag asks for a rebuild. ResetTabs and UpdateStatusTabs restyle the existing
 * tabs, and each tab keeps a reference back to this bar so that a touch can clear the others.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIGridShelfPreviewBarTabs : MonoBehaviour
{
    public RectTransform contenScrollView;
    public GameObject tabObj;

    float hTab;
    float wTab;

    RectTransform rect;
    float initialPosXTab;
    float posYtab;
    float space;

    public List<UIGridShelfPreviewTab> tabsCreated;
    
    //create tabs
    public void CreateTabs(float hRowTab, List<ItemShelfPreviewInfo> infoTabs)
    {
        // A call coming from a row destroys the old tabs, so the empty-list check below rebuilds
        // them from the new items.
        if (UIGridShelfPreviewRow.fromRow)
        {
            Debug.Log("<trial><tab> - CreateTabs() - From row, clean tabs");
            foreach (UIGridShelfPreviewTab t in tabsCreated)
            {
                Destroy(t.gameObject);
            }
            tabsCreated = new List<UIGridShelfPreviewTab>();
        }
        // If tabs already exist and no rebuild was requested, the new list is ignored.
        if ( tabsCreated.Count == 0 )
        {
            Debug.Log("<trial><tab> - CreateTabs() - Creating tabs");
            if (WelveLorInfo.IsTablet())
            {
                // A tab is 60% of the row height and three times as wide. For a 100-unit row each
                // tab is 60 by 180, with a 6-unit gap on tablets and a 3-unit gap on phones.
                hTab = hRowTab * 0.6f;
                wTab = hTab * 3;
                space = hTab*0.1f;
            }
            else
            {
                hTab = hRowTab * 0.6f;
                wTab = hTab * 3;
                space = hTab * 0.05f;
            }

            initialPosXTab = wTab *0.1f;
            posYtab = -hTab * 0.3f;
            tabsCreated = new List<UIGridShelfPreviewTab>();

            //Force selected to be first
            List<ItemShelfPreviewInfo> listOrdered = new List<ItemShelfPreviewInfo>();      //Create new ordered list
            List<ItemShelfPreviewInfo> listNotSelected = new List<ItemShelfPreviewInfo>();  //Create new not oredered list for not selected

            // Stable partition: matching items stay in order at the front, and all others follow
            // in their original order.
            foreach ( ItemShelfPreviewInfo item in infoTabs )
            {
                if ( UIGridShelfPreviewRow.companySelected == item.info )
                {
                    listOrdered.Add(item);
                }
                else
                {
                    listNotSelected.Add(item);
                }
            }
            foreach( ItemShelfPreviewInfo item in listNotSelected )
            {
                listOrdered.Add(item);
            }
            //Add tabs to panel
            foreach( ItemShelfPreviewInfo item in listOrdered)
            {
                GameObject tabInstance = Instantiate(tabObj) as GameObject;
                rect = tabInstance.GetComponent<RectTransform>();
                rect.sizeDelta = new Vector2(wTab, hTab);
                rect.anchoredPosition = new Vector2(initialPosXTab, posYtab);
                tabInstance.transform.SetParent(contenScrollView, false);

                UIGridShelfPreviewTab tab = tabInstance.GetComponent<UIGridShelfPreviewTab>();
                tab.text.text = DataController.instance.GetTextUI( item.textIDTab );
                tab.mainScript = this;
                tab.infoItem = item;

                tabsCreated.Add(tab);

                if (UIGridShelfPreviewRow.companySelected == item.info)
                {
                    tab.SetSelected();
                }
                else
                {
                    tab.SetDisabled();
                }
                

                // Each tab starts one width plus one gap right of the previous tab. With 180-wide
                // tabs and a 6 gap, the x positions are 18, 204 and 390.
                initialPosXTab = initialPosXTab + wTab + space;
            }
            // Content width is one tab width per item plus one extra and leaves out the gaps.
            contenScrollView.sizeDelta = new Vector2(wTab * (infoTabs.Count +1 ), contenScrollView.rect.height);
        }
    }
    public void ResetTabs()
    {
        foreach (UIGridShelfPreviewTab tab in tabsCreated)
        {
            tab.SetDisabled();
        }
    }
    public void UpdateStatusTabs()
    {
        foreach (UIGridShelfPreviewTab tab in tabsCreated)
        {
            if ( tab.selected )
            {
                tab.SetSelected();
            }
            else
            {
                tab.SetDisabled();
            }
        }
    }
}
