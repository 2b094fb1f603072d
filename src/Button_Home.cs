/*
 * Returns from a menu to the main screen. It places the camera, enables the main UI and shows
 * every main asset except index 3, which is hidden. It also shows the intro and resets two tints
 * to white.
 */
using UnityEngine;

public class Button_Home : MonoBehaviour {

    public GameObject introGO;

    private void OnClick() {
        UIManager.instance.CameraClip();
        Camera.main.transform.position = new Vector3(0, 7, -60);
        Camera.main.transform.LookAt(new Vector3(0, 2, -100));

        UIManager.instance.EnableMainUI();

        foreach(GameObject go in UIManager.instance.mainUIAssets) {
            // Comparing by reference skips the index-3 object wherever else it appears.
            if(!object.ReferenceEquals(UIManager.instance.mainUIAssets[3], go))
                go.SetActive(true);
        }

        UIManager.instance.mainUIAssets[3].SetActive(false);

        if(!introGO.activeSelf)
            introGO.SetActive(true);

        UIManager.instance.mainUIAssets[2].GetComponent<UITexture>().color = Color.white;
        UIManager.instance.mainUIAssets[4].GetComponent<UISprite>().color = Color.white;
        UIManager.instance.mainUIAssets[2].transform.GetChild(0).gameObject.SetActive(true);

        UIManager.instance.DisableMenuUI();
    }
}
