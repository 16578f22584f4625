/*
 * Exit-confirmation dialog. "No" quits the application at once. "Free" saves through the main
 * panel and reveals a success message whose confirm button also quits. "Cancel" just hides the
 * dialog.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameoverManager : MonoBehaviour
{
    Button noBtn;
    Button freeBtn;
    Button cancleBtn;
    Button sureBtn;
    GameObject saveSuccess;

    private void Init()
    {
        noBtn = transform.Find("Bg/NoButton").GetComponent<Button>();
        freeBtn = transform.Find("Bg/FreeButton").GetComponent<Button>();
        cancleBtn = transform.Find("Bg/CancleBtn").GetComponent<Button>();
        saveSuccess = transform.Find("Bg/SaveSuccess").gameObject;
        sureBtn = transform.Find("Bg/SaveSuccess/sureBtn").GetComponent<Button>();
        // AddListener is used without a matching removal, so Init must run only once, from Awake;
        // a second call would make each button fire twice.
        sureBtn.onClick.AddListener(NoSave);
        noBtn.onClick.AddListener(NoSave);
        freeBtn.onClick.AddListener(FreeSave);
        cancleBtn.onClick.AddListener(CancelExit);
    }

    /// <summary>
    /// Buttons are wired once, when the dialog first appears.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    public void ExitEnter()
    {

        // If the object starts inactive, this first activation runs Awake and so wires the
        // buttons.
        transform.gameObject.SetActive(true);

    }
    private void NoSave()
    {
        transform.gameObject.SetActive(false);
        Application.Quit();
    }

    private void FreeSave()
    {
        UIManager.ins.GetPanel<MainGamePanel>().SaveData();
        saveSuccess.SetActive(true);

    }

    private void CancelExit()
    {
        transform.gameObject.SetActive(false);
    }
}
