/*
 * Counts menu starts while the "RatingMenu" flag is 0 and shows the rating panel on every
 * fifteenth start.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class RatingMenu : MonoBehaviour
{
    public GameObject ratingMenu;
    private int ratingSay;
    private int ratingAcikKapali;

    void Start()
    {
        ratingAcikKapali = ObscuredPrefs.GetInt("RatingMenu");
        ratingSay = ObscuredPrefs.GetInt("RatingSay");
        ratingMenu.SetActive(false);

        // A flag of 1, set by RateUs or NeverRate, stops the counting. AfterRating sets it back to
        // 0, so the panel returns after another 15 starts.
        if (ratingAcikKapali == 0)
        {
            ratingSay++;
            if(ratingSay == 15)
            {
                ratingMenu.SetActive(true);
                // The count restarts at 0 and is saved below, so the next prompt needs another 15
                // starts.
                ratingSay = 0;
            }
            ObscuredPrefs.SetInt("RatingSay", ratingSay);
        }
    }

    public void RateUs()
    {
        float toplamPara = ObscuredPrefs.GetFloat("ToplamPara");
        // Adds 10000 to the saved balance. MenuController's own balance field is not changed here,
        // so its label is updated through the object named "MenuController".
        toplamPara = toplamPara + 10000;
        ObscuredPrefs.SetInt("RatingMenu", 1);
        ObscuredPrefs.SetFloat("ToplamPara", toplamPara);
        ratingMenu.SetActive(false);
        GameObject.Find("MenuController").GetComponent<MenuController>().toplamParaText.text = "" + (int)toplamPara;
    }
    public void NeverRate()
    {
        ObscuredPrefs.SetInt("RatingMenu", 1);
        ratingMenu.SetActive(false);
    }
    public void AfterRating()
    {
        ObscuredPrefs.SetInt("RatingMenu", 0);
        ratingMenu.SetActive(false);
    }
}
