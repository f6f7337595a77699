using System.Collections;
using UnityEngine;

/// <summary>
/// A heads-up button: a click reaches OnClick only while the button is enabled and unlocked.
/// </summary>
public abstract class HUDButton : MonoBehaviour, IHUDButton
{
    public tk2dSprite button;
    public tk2dTextMesh statusText;
    public ProgressbarMenu progressbar;

    private bool _enabled;
    private bool _locked;
    // Counts progress bars shown, so a reset or a newer bar makes an older one's end do nothing.
    private int _progressCount = 0;

    public virtual void Awake()
    {
        // A button starts locked and disabled until its controller says otherwise.
        _enabled = false;
        _locked = true;
    }

    public virtual void InitAndStart()
    {
    }

    public virtual void Reset()
    {
        _progressCount++;
        progressbar.Reset();
        UpdateButtonState();
    }

    void OnMouseDown()
    {
        if (_enabled && !_locked)
        {
            OnClick();
        }
    }

    protected virtual void OnClick()
    {
        DisableButton();
    }

    protected abstract void UpdateButtonState();

    #region IHUDButton impl
    public void LockButton()
    {
        _locked = true;
    }

    public void UnlockButton()
    {
        _locked = false;
    }

    public void EnableButton()
    {
        _enabled = true;
    }

    public void DisableButton()
    {
        _enabled = false;
    }

    public void ShowProgressBar(float totalTime)
    {
        DisableButton();
        progressbar.DoCountown(totalTime);
        StartCoroutine(UpdateAfter(totalTime, ++_progressCount));
    }
    #endregion

    private IEnumerator UpdateAfter(float seconds, int count)
    {
        yield return new WaitForSeconds(seconds);
        if (count == _progressCount)
        {
            UpdateButtonState();
        }
    }
}
