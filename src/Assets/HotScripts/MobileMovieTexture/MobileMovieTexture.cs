/*
 * Wraps a MobileMovieTexture on the same object with a skip button and a completion callback that
 * runs at most once per assignment. Awake wires the movie's finished event and the button's click
 * to the same pattern: call the stored callback if present, then clear it. show stores the
 * callback, updates a first-run flag in PlayerPrefsUtility and checks the callback itself before
 * returning.
 */
using System;
using MMT;
using UnityEngine;

[RequireComponent(typeof(MobileMovieTexture))]
public class MobileMovie : MonoBehaviour
{
    private MobileMovieTexture m_movieTexture;
    private Action _callBack;
    public UIButton skipBtn;
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        m_movieTexture = GetComponent<MobileMovieTexture>();
        // The handler is never removed in this class, so finished events reach OnFinished for the
        // component's whole lifetime.
        m_movieTexture.onFinished += OnFinished;
        skipBtn.gameObject.SetActive(true);
        skipBtn.isEnabled = true;
        UIEventListener.Get(skipBtn.gameObject).onClick = onClick;
    }

   public void OnDisable()
    {
        skipBtn.gameObject.SetActive(false);
        // Stopping on disable keeps a hidden movie object from playing on.
        m_movieTexture.Stop();
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }
    /// <summary>
    /// Raises the finished event.
    /// </summary>
    /// <param name="sender">Sender.</param>
    private void OnFinished(MobileMovieTexture sender)
    {
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }
    private bool isFirst;
    public void show(Action callback)
    {
        gameObject.SetActive(true);
        _callBack = callback;
        if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=first"))
        {
            isFirst = PlayerPrefsUtility.GetBool("UserInfo.txt?tag=first", false);
        }
        isFirst = true;
        // Invoke finds the method by its string name, so renaming showTestBtn silently stops the
        // three-second re-enable of the skip button.
        Invoke("showTestBtn", 3);
        skipBtn.gameObject.SetActive(isFirst);
        // Written as true so that later calls find the key already present.
        PlayerPrefsUtility.SetBool("UserInfo.txt?tag=first", true);
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }

    void showTestBtn()
    {
        skipBtn.isEnabled = true;
    }
}
