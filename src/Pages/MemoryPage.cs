/*
 * Memory matching game: clouds are laid out in a grid sized by the options, shuffled and given
 * numbers in pairs, and the player reveals two at a time to find partners. Init builds a board and
 * Finish destroys it; the settings popup rebuilds the board by calling both. CheckClouds is passed
 * to every cloud as its click callback. It tracks the revealed clouds, removes matched pairs from
 * _cloudsList, advances the progress bar for each pair, and calls ShowReward once the list is
 * empty.
 */
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.NGUI.Pages;
using Assets.FenvilorLib.Unity3D.NGUI.ProgressTools;
using Assets.FenvilorLib.Unity3D.StandardClassesExtended;
using math.Scripts.Pages.FindMatch;
using math.Scripts.Pages.Settings;
using UnityEngine;

namespace math.Scripts.Pages
{
    public class MemoryPage : MathGamesPageBase
    {
        #region Consts

        private const int MinNumber = 0;
        private const int MaxNumber = 10;
        private const float WorkAreaCoef = 0.8f; // will be 80% of 100%
        /// <summary>
        /// Places each cloud at the centre of its grid cell.
        /// </summary>
        private const float CloudPosCoef = 0.5f;

        #endregion

        #region Public fields

        public Cloud CloudPrefab;
        public Transform CloudsContainer;
        public GameObject ButtonBack;
        public GameObject SunsContainer;
        public UIButtonLockable ButtonSettings;
        public FindMatchSettings MemorySettings;
        public ProgressBar ProgressBar;

        #endregion

        #region Private fields
        private readonly List<Cloud> _cloudsList = new List<Cloud>();
        /// <summary>
        /// Clouds currently showing their number, at most two; the next click after two are shown
        /// resets the list.
        /// </summary>
        private List<Cloud> _visibleTextOnClouds;
        private System.Random _random;
        /// <summary>
        /// Unscaled cloud size in pixels, used to fit one cloud into a grid cell.
        /// </summary>
        private readonly Vector2 _cloudSize = new Vector2(140, 118);

        private int _cloudsCountHorizontally;
        private int _cloudsCountVertically;
        /// <summary>
        /// Number of pairs on the board; each match fills 1 / _maxProgress of the bar.
        /// </summary>
        private int _maxProgress;
        private int _winsCounter;

        #endregion

        private void OnDisable()
        {
        }

        public override void OnNavigatedTo(object arg)
        {
            base.OnNavigatedTo(arg);
            FlurryAgent.Instance.logEvent("MemoryActivity");
            Init();
        }

        public override void OnNavigatedToCompleted()
        {
            base.OnNavigatedToCompleted();
            Application.AppMediaPlayer.PlayLocalizedSound("findmatch");
            LoadProgressBar();
        }

        public override void OnNavigatedFromCompleted()
        {
            base.OnNavigatedFromCompleted();
            Finish();
        }

        protected override void Start()
        {
            base.Start();
            ButtonSettings.Click += ShowSettings;
        }

        #region Draw touched clouds

        private void Init()
        {
            _random = new System.Random();
            _visibleTextOnClouds = new List<Cloud>();
            SetSize();
            CreateClouds();
            GenerateNumbers();
            LoadProgressBar();
        }

        private void Finish()
        {
            Application.AppMediaPlayer.StopAllSounds();            
            foreach (var cloud in _cloudsList)
            {
                Destroy(cloud.gameObject);
            }
            _cloudsList.Clear();
            SetBtnsVisible(true);
            SunsContainer.SetActive(false);
        }

        /// <summary>
        /// Sets grid columns and rows. Every size listed has an even cell count, so all clouds can
        /// be paired; a value outside these cases keeps the previous size.
        /// </summary>
        private void SetSize()
        {
            switch (Application.AppOptions.FindMatchSize)
            {
                case EnumFindMatchSize.Size3X2:
                    _cloudsCountHorizontally = 3;
                    _cloudsCountVertically = 2;
                    break;
                case EnumFindMatchSize.Size4X2:
                    _cloudsCountHorizontally = 4;
                    _cloudsCountVertically = 2;
                    break;
                case EnumFindMatchSize.Size4X3:
                    _cloudsCountHorizontally = 4;
                    _cloudsCountVertically = 3;
                    break;
                case EnumFindMatchSize.Size4X4:
                    _cloudsCountHorizontally = 4;
                    _cloudsCountVertically = 4;
                    break;
                case EnumFindMatchSize.Size5X4:
                    _cloudsCountHorizontally = 5;
                    _cloudsCountVertically = 4;
                    break;
            }
        }
        #endregion

        #region Generate size, number of clouds and number values
        private void CreateClouds()
        {
            // The board uses 80% of each screen dimension, centred on the container. Example on a
            // 1000 × 800 screen with a 4 × 2 grid: cells are 200 × 320, the scale is min(200/140,
            // 320/118) ≈ 1.43, and cloud (0, 0) sits at (-300, -160).
            var w = Screen.width * WorkAreaCoef;
            var h = Screen.height * WorkAreaCoef;

            var sw = w / _cloudsCountHorizontally;
            var sh = h / _cloudsCountVertically;

            for (var i = 0; i < _cloudsCountHorizontally; i++)
            {
                for (var j = 0; j < _cloudsCountVertically; j++)
                {
                    var c = Instantiate(CloudPrefab);
                    c.transform.parent = CloudsContainer;
                    c.transform.localScale = Vector2.one * Mathf.Min(sw / _cloudSize.x, sh / _cloudSize.y);
                    c.transform.localPosition = 
                        new Vector2(
                            sw * i + sw * CloudPosCoef - w *CloudPosCoef,
                            sh * j - h * CloudPosCoef + sh * CloudPosCoef);
                    _cloudsList.Add(c);
                }
            }
        }

        private void GenerateNumbers()
        {
            // Shuffling first makes consecutive entries random partners; entries 2i and 2i+1
            // become a pair.
            _cloudsList.Shuffle();
            int pairsCount = _cloudsCountHorizontally * _cloudsCountVertically / 2;
            List<int> usedNumbers = new List<int>();
            _visibleTextOnClouds.Clear();

            for (int i = 0; i < pairsCount; i++)
            {
                // System.Random.Next excludes its upper bound, so the draw is 0..9, although the
                // probe below can still reach 10.
                var curNumb = _random.Next(MinNumber, MaxNumber);
                var number = curNumb;

                // Steps upward to find an unused number, wrapping from 10 to 0; for example, used
                // {3, 4} with a draw of 3 gives 5. It stops after a full cycle, which cannot
                // happen with the listed sizes: the largest grid has 10 pairs and 11 values are
                // available.
                while (usedNumbers.Contains(number))
                {
                    number++;
                    if (number > MaxNumber)
                    {
                        number = MinNumber;
                    }
                    if (number == curNumb)
                    {
                        break;
                    }
                }

                usedNumbers.Add(number);
                var cloud1 = _cloudsList[i * 2];
                var cloud2 = _cloudsList[i * 2 + 1];
                cloud1.Pair = cloud2;
                cloud2.Pair = cloud1;
                // Both clouds get the same number and report their clicks to CheckClouds.
                cloud1.SetCloud(number, CheckClouds);
                cloud2.SetCloud(number, CheckClouds);
            }
        }

        #endregion

        #region Handle events
        private void LoadProgressBar()
        {
            // This also runs from OnNavigatedToCompleted, so the win count is reset there too.
            _winsCounter = 0;
            _maxProgress = _cloudsCountHorizontally * _cloudsCountVertically / 2;
            // At most five bar items are drawn. A 4 × 4 grid has 8 pairs, so each match fills 1/8
            // of the bar.
            ProgressBar.ItemsCount = _maxProgress > 5 ? 5 : _maxProgress;
            ProgressBar.DrawProgressItems();
        }

        private void CheckClouds(Cloud currentCloud, int number)
        {
            // Clicks on matched clouds are ignored.
            if (currentCloud.Completed || currentCloud.Pair.Completed)
            {
                return;
            }

            // Two numbers are already showing (a mismatch from the previous turn): hide them and
            // start a new turn with this cloud.
            if (_visibleTextOnClouds.Count >= 2)
            {
                foreach (var cloud in _visibleTextOnClouds)
                {
                    cloud.SetLabel(false);
                }
                _visibleTextOnClouds.Clear();
                _visibleTextOnClouds.Add(currentCloud);
                currentCloud.SetLabel(true);
            }
            else if (_visibleTextOnClouds.Count == 1)
            {
                // Clicking the same cloud again does nothing.
                if (currentCloud == _visibleTextOnClouds[0])
                {
                    return;
                }
                _visibleTextOnClouds.Add(currentCloud);
                currentCloud.SetLabel(true);

                // Match: both clouds leave _cloudsList and are marked complete, and an empty list
                // means the board is solved. A non-matching second cloud leaves both numbers
                // visible until the next click.
                if (_visibleTextOnClouds[0].Pair == currentCloud)
                {
                    _visibleTextOnClouds.Clear();
                    _cloudsList.Remove(currentCloud);
                    _cloudsList.Remove(currentCloud.Pair);
                    currentCloud.ShowLightning();
                    currentCloud.Pair.ShowLightning();
                    if (!currentCloud.Completed && !currentCloud.Pair.Completed)
                    {
                        CountWin();
                    }
                    currentCloud.Completed = true;
                    currentCloud.Pair.Completed = true;
                    if (_cloudsList.Count == 0)
                    {
                        ShowReward();
                    }
                }
            }
            else
            {
                _visibleTextOnClouds.Add(currentCloud);
                currentCloud.SetLabel(true);
            }
        }

        private void CountWin()
        {
            _winsCounter++;
            // Progress fraction; for example, 3 wins out of 8 pairs fill 0.375 of the bar.
            ProgressBar.FillProgress((float)_winsCounter / _maxProgress, true);

        }
        #endregion

        private void SetBtnsVisible(bool enable)
        {
            ButtonBack.SetActive(enable);
            ButtonSettings.gameObject.SetActive(enable);
        }

        /// <summary>
        /// The callback given to the settings popup tears down and rebuilds the board so new
        /// options take effect; the popup is also added to PopUps.
        /// </summary>
        private void ShowSettings(object sender, EventArgs e)
        {
            MemorySettings.OpenSettings(
                () =>
                {
                    Finish();
                    Init();
                });
            PopUps.Add(MemorySettings);
        }
    }
}
