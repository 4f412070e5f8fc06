/*
 * Drives the frame-selection screen: it builds per-frame lists of backlight, lock, checkmark and
 * timer objects, then keeps lock and highlight states in step with PlayerSettings. Tapping an open
 * frame makes it active. Tapping a locked frame shows a popup, then an ad, and a finished ad
 * unlocks that frame for 24 hours. Update counts down each open frame, relocks it when time runs
 * out, and moves the active frame elsewhere if needed. selectedFrame carries the tapped index from
 * OnFrame through the popup and ad callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using PopUpWindows;

namespace Frame
{
   public class FrameScript : MonoBehaviour
   {
      [SerializeField]
      private FrameThemelizer frameThemelizer;
      [SerializeField]
      private FrameInitContent frameInitContent;

      /// <summary>
      /// These four lists run in parallel: entry i in each one belongs to frame i.
      /// </summary>
      private List<GameObject> backlightObj = new List<GameObject>();
      private List<GameObject> lockObj = new List<GameObject>();
      private List<GameObject> checkmarkObj = new List<GameObject>();
      private List<Text> timeText = new List<Text>();

      private int selectedFrame;

      /// <summary>
      /// CreateBaseFrames has to run first, because UnLock and SetBacklight index the lists it
      /// fills.
      /// </summary>
      private void Start()
      {
         CreateBaseFrames();
         SetTheme();
         selectedFrame = -1;
         
         UnLock();
         SetBacklight(PlayerSettings.activeFrame);
      }

      private void CreateBaseFrames()
      {
         int count = GameConfig.Instance.TotalFrames;
         for(int i=0; i<count; i++)
         {
            FrameCommonObject item = frameInitContent.getFrame(i);
            
            backlightObj.Add(item.backlightObj);
            lockObj.Add(item.lockObj);
            timeText.Add(item.timeText);
            checkmarkObj.Add(item.checkmark);

            // The for-loop variable is shared by all iterations, so each listener needs its own
            // copy; otherwise every button would call OnFrame(count).
            int index = i;
            item.button.onClick.AddListener(() => {OnFrame(index);  });
         }
      }

      private void SetTheme()
      {
         frameThemelizer.Set();
      }

      private void UnLock()
      {
         for(int i=0; i<GameConfig.Instance.TotalFrames; i++)   
         {
            // A frame's lock overlay shows exactly when that frame is not open.
            lockObj[i].SetActive(!PlayerSettings.isOpenFrames[i]);   
         }
      }

      /// <summary>
      /// Hides every highlight and checkmark, then shows the pair for value; -1 leaves all of them
      /// hidden.
      /// </summary>
      private void SetBacklight(int value)
      {
         foreach(GameObject item in backlightObj)
            item.SetActive(false);
         foreach(GameObject item in checkmarkObj)
            item.SetActive(false);

         if(!value.Equals(-1))
         {
            backlightObj[value].SetActive(true);
            checkmarkObj[value].SetActive(true);
         }
      }

      private void Update()
      {
         // str is declared outside the loop, so an expiring frame writes whatever the previous
         // frame left in it.
         string str = string.Empty;
         for(int i=0; i<GameConfig.Instance.TotalFrames; i++)
         {
            if(PlayerSettings.isOpenFrames[i])
            {
               System.DateTime now = System.DateTime.Now;
               System.DateTime countdownDT = PlayerSettings.countdownDT[i];
               // Each unlock lasts 24 hours from its stored countdown time.
               System.DateTime later = countdownDT.AddHours(24f);

               if(now >= later)
               {
                  PlayerSettings.isOpenFrames[i] = false;
                  lockObj[i].SetActive(true);
                  PlayerSettings.SavePref();

                  if(i.Equals(PlayerSettings.activeFrame))
                     SetNewActineFrame();
               }
               else
               {
                  System.TimeSpan caltime = later - now;
                  // For example, unlocked at 10:00 and now 15:30 gives "18 : 30 : 0"; parts are
                  // not zero-padded.
                  str = caltime.Hours + " : " + caltime.Minutes + " : " + caltime.Seconds;
               }
            }
            else
               str = string.Empty;

            timeText[i].text = str;
         }
      }

      /// <summary>
      /// Chooses the highest-indexed frame that is still open, or -1 if none is, then saves and
      /// refreshes the highlight.
      /// </summary>
      private void SetNewActineFrame()
      {
         //find frame
         int count = GameConfig.Instance.TotalFrames;
         int findedFrame = -1;
         for(int i=0; i<count; i++)
            if(PlayerSettings.isOpenFrames[i])
               findedFrame = i;

         PlayerSettings.activeFrame = findedFrame;
         PlayerSettings.SavePref();
         SetBacklight(PlayerSettings.activeFrame);
      }

      //-------------------------- CALLBACKS ------------------------------

      public void OnHome()
      {
         if(PlayerSettings.isSound)
            Sound.Instance.SoundPlay(SoundSettings.Instance.open);

         SceneManager.LoadScene("Menu");
      }

      public void OnHunt()
      {
         if(PlayerSettings.isSound)
            Sound.Instance.SoundPlay(SoundSettings.Instance.open);

         string sceneName = GameConfig.Instance.is2d ? "Hunt" : "Hunt3d";
         SceneManager.LoadScene(sceneName);
      }

      private void OnFrame(int index)
      {
         if(PlayerSettings.isSound)
            Sound.Instance.SoundPlay(SoundSettings.Instance.open);

         selectedFrame = index;

         if(PlayerSettings.isOpenFrames[index])
         {
            PlayerSettings.activeFrame = selectedFrame;
            SetBacklight(PlayerSettings.activeFrame);
         }
         else
            PopUpManager.Instance.Show(WindowSettings.Instance.FrameGetPref, PopUpAnimator.Direction.FromUp, FrameGetCallback);
      }

      private void FrameGetCallback(int value)
      {
         // Any result other than -1 closes the popup and starts an ad.
         if(!value.Equals(-1))
         {
            PopUpManager.Instance.Close();

            AdsSystem adsSystem = new AdsSystem();
            adsSystem.Show(AdsWached);
         }  
      }

      /// <summary>
      /// Only a finished ad unlocks selectedFrame, makes it active, starts its 24-hour timer,
      /// saves, and then offers a jump to the hunt scene.
      /// </summary>
      private void AdsWached(bool isDone)
      {
         if(isDone)
         {
            PlayerSettings.activeFrame = selectedFrame;
            PlayerSettings.isOpenFrames[PlayerSettings.activeFrame] = true;
            PlayerSettings.countdownDT[PlayerSettings.activeFrame] = System.DateTime.Now;
            PlayerSettings.SavePref();
            UnLock();
            SetBacklight(PlayerSettings.activeFrame);

            PopUpManager.Instance.Show(WindowSettings.Instance.FrameNewPref, PopUpAnimator.Direction.FromUp, FrameNewCallback);
         }
      }

      private void FrameNewCallback(int value)
      {
         if(!value.Equals(-1))
         {
            PopUpManager.Instance.Close();

            string sceneName = GameConfig.Instance.is2d ? "Hunt" : "Hunt3d";
            SceneManager.LoadScene(sceneName);
         }
      }
   }
}
