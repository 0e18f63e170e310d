/*
 * Sends one game event as an HTTP GET built from the arguments, a stored random user number and
 * device details, without reading the response.
 */
using UnityEngine;

public class tracking : MonoBehaviour
{
    public static void send(string location, int level = 0, bool incrementNrPlays = false, int scor = 0, string timeLevel = "")
    {
        // Created once and kept in PlayerPrefs, so later calls on the same device send the same
        // number.
        if (!PlayerPrefs.HasKey("userID"))
        {
            PlayerPrefs.SetInt("userID", Random.Range(1000000, 9999999));
        }

        // Stays 0 unless incrementNrPlays is set; then the stored count rises first, so a stored 4
        // sends 5.
        int nrPlay = 0;
        if (incrementNrPlays)
        {
            PlayerPrefs.SetInt("nrPlays", PlayerPrefs.GetInt("nrPlays", 0) + 1);
            nrPlay = PlayerPrefs.GetInt("nrPlays");
        }

        string urlToGo = "http://stats.example/GamesServer/inregistrariTrafficMadness.php?userID=" +
            PlayerPrefs.GetInt("userID") + "&location=" + location + "&level=" + level +
            "&nrJocuri=" + nrPlay +
            "&scor=" + scor +
            "&timeLevel=" + timeLevel +
            "&deviceModel=" + SystemInfo.deviceModel.Replace(" ", "_") +
            "&deviceOS=" + SystemInfo.operatingSystem.Replace(" ", "_");

        new WWW(urlToGo);
    }
}
