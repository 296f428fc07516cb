/*
 * Shows a one-time email registration flow on an iGUI root, then hands control to the splash tab
 * menu. requestEmail checks a PlayerPrefs flag keyed by the current simulator's app name. If the
 * flag is set, it goes straight to weAreRegistered; otherwise it draws a random four-digit code
 * and opens the email prompt. Every popup is built by popupWindow, which first tears down the
 * previous one, so _window holds at most one window. A valid email starts a background web request
 * carrying the email and code, stores the flag, and shows a thank-you popup whose OK button opens
 * the tab menu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using iGUI;

public class EmailCollection : MonoBehaviour {

    string currentCode;
    iGUIRoot _root;
    iGUIWindow _window;
    
    public SplashTab theSplash; //set in the inspector

    /// <summary>
    /// When true, requestEmail ignores the stored flag and always shows the prompt.
    /// </summary>
    private static bool alwaysRequestEmail = false;
    private static string registrionBackDoor = "REPLACE_WITH_BACKDOOR_CODE";
    private static string _registrationKey = "weAreRegistered";
    
    /// <summary>
    /// Each app name gets its own key, so every simulator keeps its own registration flag. Only
    /// HasKey is ever checked, so the stored value itself does not matter.
    /// </summary>
    private string registrionKey() {
        return SimulatorInfo.CurrentSimulator().appName + _registrationKey;
    }

    public void requestEmail(iGUIRoot root) {
        if (PlayerPrefs.HasKey(registrionKey()) && alwaysRequestEmail == false) {
            weAreRegistered(null);
        } else {
            // _root must be set before any popup is built, because popupWindow and dissmissPopup
            // use it without a null check.
            _root = root;
            byte[] codeBytes = new byte[4];
            new RNGCryptoServiceProvider().GetBytes(codeBytes);
            // A uint modulo 8999 is 0..8998, so the code is always 1000..9998; for example, a
            // random value of 20000 gives 20000 % 8999 = 2002, and the code becomes 3002.
            currentCode = (1000 + (int)(BitConverter.ToUInt32(codeBytes, 0) % 8999)).ToString();
            GetUserEmail(null);
        }
    }
    
    
    public void weAreRegistered(iGUIElement caller) {
        if (theSplash != null) {
            theSplash.showTabMenu();
        }
    }
    
    /// <summary>
    /// Does nothing when no window is open. Clearing _window makes a repeated call a no-op.
    /// </summary>
    public void dissmissPopup(iGUIElement caller) {
        if (_window != null) {
            _window.setEnabled(false);
            _root.removeElement(_window);
            _window = null;
        }
    }
    
    /// <summary>
    /// Sizes and positions are fractions of the parent. When cancelText is null, only a full-width
    /// OK button is created. The text field travels to the handlers through the OK button's
    /// userData, which is how doValidateEmail reads the entry.
    /// </summary>
    public void popupWindow(string title, string message, string oktext, iGUIEventCallback okCall, string cancelText, iGUIEventCallback cancelCall, bool hasTextfield = true) {
    
        dissmissPopup(null);
        
        _window = _root.addElement<iGUIWindow>();
        _window.label.text = title;
        _window.setWidth(0.7f);
        _window.setHeight(0.6f);
        _window.refreshRect();
        _window.refreshLayers();
        
        iGUILabel instructLabel = _window.addElement<iGUILabel>();
        instructLabel.style.wordWrap = true;
        instructLabel.setX(0);
        instructLabel.setY(0.1f);
        instructLabel.setWidth(1);
        instructLabel.setHeight(0.7f);
        
        instructLabel.label.text = message;
        
        iGUITextfield entryField = null;
        if (hasTextfield) {
            entryField = _window.addElement<iGUITextfield>();    
            entryField.label.text = string.Empty;
            entryField.setLabelWidth(0);
            entryField.setX(0);
            entryField.setY(0.8f);
            entryField.setWidth(1);
            entryField.setX(0);
        }
        
        //Okay button...
        iGUIButton _okButton            = _window.addElement<iGUIButton>();
        _okButton.label.text            = oktext;
        _okButton.setX(0.1f);
        _okButton.setY(0.95f);
        _okButton.setWidth((cancelText != null)?0.4f:1f);
        if (entryField != null) {
            _okButton.userData = entryField;
        }
        // dissmissPopup is attached before okCall, so the current window closes before okCall
        // opens the next one; in the reverse order the fresh window would be removed.
        _okButton.clickUpCallback       += dissmissPopup;
        if (okCall != null) {
            _okButton.clickUpCallback += okCall;
        }
        
        if (cancelText != null) {
            //Cancel button
            iGUIButton _cancelButton        = _window.addElement<iGUIButton>();
            _cancelButton.label.text        = cancelText;
            _cancelButton.setX(0.8f);
            _cancelButton.setY(0.95f);
            _cancelButton.setWidth(0.4f);
            _cancelButton.clickUpCallback   += dissmissPopup;
            if (cancelCall != null) {
                _cancelButton.clickUpCallback += cancelCall;
            }
        }
    }
    
    public void GetUserEmail(iGUIElement caller) {
        popupWindow("Register " + SimulatorInfo.CurrentSimulator().appName, "Please provide a valid email address below to continue. This is where your free registration code will be sent.", "Register" ,doValidateEmail, null, null,true);
    }
    
    public void doValidateEmail(iGUIElement caller) {
        // caller is the OK button, and its userData is the text field, so this handler works only
        // on popups built with hasTextfield true.
        string email = ((iGUITextfield)caller.userData).value;
        if (isValidEmail(email)) {
            StartCoroutine(validateEmailWithCode(email,currentCode)); //if this fails we're hosed anyway... no need to wait
            isValidCode(caller);
            
        } else {
            // The retry prompt reuses this same handler, so the user can retry any number of
            // times.
            popupWindow("Oops","It appears the e-mail address you entered was invalid. Plese try again below.","Try Again", doValidateEmail, null, null, true);
        }
    }
    
    
    public void isValidCode(iGUIElement caller) {
        PlayerPrefs.SetString(registrionKey(), registrionKey());
        PlayerPrefs.Save();
        popupWindow("Thank you!","You have succesfully registered your copy of the " + SimulatorInfo.CurrentSimulator().appName + ".","Ok", weAreRegistered, null, null, false);    
    }
    
    /// <summary>
    /// Sends the email, code and app name as escaped query parameters. The response is never read.
    /// </summary>
    private IEnumerator validateEmailWithCode(string email, string code) {
        string theUrl = "http://registration.example/validateEmail.php?email=" + WWW.EscapeURL(email) + "&code=" + code + "&appName=" + WWW.EscapeURL(SimulatorInfo.CurrentSimulator().appName);
        WWW www = new WWW(theUrl);
        yield return www;
    }
    
    public bool isValidEmail(string email) {
        string expresion = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
        Regex reg = new Regex(expresion, RegexOptions.IgnoreCase);
        return reg.IsMatch(email);
    }
}
