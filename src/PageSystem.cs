/*
 * Splits content objects into pages of MaxItemsPerPage, shows only the current page and highlights
 * its page-number marker. setupItems must run first, since it creates one marker per page and
 * opens page 1. pageUp and pageDown wrap around at the ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageSystem : MonoBehaviour {

    [SerializeField] private GameObject[] contentItems;
    [SerializeField] private int maxItemsPerPage;

    [SerializeField] private Transform numberPanel;
    [SerializeField] private GameObject numberRepresentationPrefab;

    private readonly List<Pagenumber> pageNumbers = new List<Pagenumber>();

    public int Page { get; set; }

    /// <summary>
    /// Rounds up so a partial last page counts; for example, 7 items at 3 per page give 3 pages.
    /// </summary>
    private int numOfPages { get { return Mathf.CeilToInt((float)contentItems.Length / MaxItemsPerPage); } }

    public int MaxItemsPerPage { get { return maxItemsPerPage; } set { maxItemsPerPage = value; } }

    public void setupItems(GameObject[] items) {
        contentItems = items;
        for (int i = 1; i <= numOfPages; i++) {
            var obj = Instantiate(numberRepresentationPrefab, numberPanel);
            var nr = obj.GetComponent<Pagenumber>();
            nr.setup(i);
            pageNumbers.Add(nr);
        }
        Page = 1;
        changeContent();
    }

    public void pageDown() {
        Page--;
        if (Page < 1) {
            Page = numOfPages;
        }
        changeContent();
    }

    private void changeContent() {
        foreach (var nr in pageNumbers) {
            nr.deactivate();
        }
        pageNumbers[Page - 1].activate();
        foreach (var item in contentItems) {
            item.SetActive(false);
        }

        // Walks the page's index range backwards, so page 3 at 3 per page covers indices 8 down to
        // 6. Indices past the end of the array are skipped.
        for (int i = (Page * MaxItemsPerPage) - 1; i >= ((Page * MaxItemsPerPage) - MaxItemsPerPage); i--) {
            if (contentItems.Length > i) {
                contentItems[i].SetActive(true);
            }
        }
    }

    public void pageUp() {
        Page++;
        if (Page > numOfPages) {
            Page = 1;
        }
        changeContent();
    }
}
