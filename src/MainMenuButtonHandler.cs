/*
 * Glides the menu camera toward a target transform each frame and hides lock images for unlocked
 * levels. Start retargets to LevelPostion when the static LevelSelectionPanel flag set by
 * GameHandler is true. It also destroys the first "levelUnlocked" entries of images.
 */
using UnityEngine;


public class MainMenuButtonHandler : MonoBehaviour
{
    public Transform currentPos;
    public Transform LevelPostion;
    public float cameraSpeed = 0.1f;
    public GameObject[] images;
    public static bool LevelSelectionPanel;
    // Use this for initialization
    void Start()
    {
        if (LevelSelectionPanel)
        {
            currentPos = LevelPostion;
        }
        for(int i=0;i< PlayerPrefs.GetInt("levelUnlocked"); i++)
        {
            Destroy(images[i].gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The factor is applied per frame, not per second: 0.1 closes 10% of the remaining gap
        // each frame, so speed depends on frame rate.
        transform.position = Vector3.Lerp(transform.position, currentPos.position, cameraSpeed);
        transform.rotation = Quaternion.Slerp(transform.rotation, currentPos.rotation, cameraSpeed);
    }

    public void MenuButtonHandler(Transform pos)
    {
        currentPos = pos;
    }
    public void QuitBtn()
    {
        Application.Quit();
    }


}
