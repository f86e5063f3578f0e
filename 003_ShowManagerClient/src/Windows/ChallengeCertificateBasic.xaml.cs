/*
 * Code-behind for a dialog that collects options for producing challenge certificates: breed,
 * challenge type, show dates, and whether to include the date and the judge, with an optional
 * judge name override. The constructor fills the breed list and, for multi-day shows, the list of
 * selectable dates, then sets the window as its own DataContext so the XAML binds straight to
 * these properties. The challenge type list is built lazily on first read, and choosing a type
 * writes its code back into the application settings. The OK and Cancel command sets DialogResult,
 * which closes the dialog, and the caller then reads the selected properties.
 */
using GalaSoft.MvvmLight.Command;
using MahApps.Metro.Controls;
using ShowManager.Client.Model;
using ShowManager.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ShowManager.Client.Windows
{
    public partial class ChallengeCertificateBasic : MetroWindow
    {
        /// <summary>
        /// Identifies the <see cref="ShowDates"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ShowDatesProperty =
            DependencyProperty.Register("ShowDates", typeof(List<ShowHelperForReportSelector>),
                typeof(ChallengeCertificateBasic), null);

        /// <summary>
        /// Identifies the <see cref="SelectedChallengeType"/> dependency property
        /// </summary>
        public static readonly DependencyProperty SelectedChallengeTypeProperty =
            DependencyProperty.Register("SelectedChallengeType", typeof(ChallengeType),
                typeof(ChallengeCertificateBasic), new FrameworkPropertyMetadata((d, e) =>
                {
                    // Runs only when the value actually changes, so reassigning the same
                    // ChallengeType does not re-save it. The chosen type is marked selected and
                    // its TypeCode is stored as the default that the next ChallengeTypeList build
                    // starts from.
                    ChallengeType challengeType = e.NewValue as ChallengeType;
                    challengeType.IsSelected = true;
                    Properties.Settings.Default.DefaultChallengeType = challengeType.TypeCode;
                }));

        /// <summary>
        /// Identifies the <see cref="IsChallengeCert"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsChallengeCertProperty =
            DependencyProperty.Register("IsChallengeCert", typeof(bool),
                typeof(ChallengeCertificateBasic), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="IsNeuter"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsNeuterProperty =
            DependencyProperty.Register("IsNeuter", typeof(bool),
                typeof(ChallengeCertificateBasic), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="OverrideJudgeName"/> dependency property
        /// </summary>
        public static readonly DependencyProperty OverrideJudgeNameProperty =
            DependencyProperty.Register("OverrideJudgeName", typeof(string),
                typeof(ChallengeCertificateBasic), null);

        /// <summary>
        /// Identifies the <see cref="IsMultiDayShow"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsMultiDayShowProperty =
            DependencyProperty.Register("IsMultiDayShow", typeof(bool),
                typeof(ChallengeCertificateBasic), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="SelectedBreed"/> dependency property
        /// </summary>
        public static readonly DependencyProperty SelectedBreedProperty =
            DependencyProperty.Register("SelectedBreed", typeof(Breed),
                typeof(ChallengeCertificateBasic), null);

        /// <summary>
        /// Identifies the <see cref="IncludeDate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IncludeDateProperty =
            DependencyProperty.Register("IncludeDate", typeof(bool),
                typeof(ChallengeCertificateBasic), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="IncludeJudge"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IncludeJudgeProperty =
            DependencyProperty.Register("IncludeJudge", typeof(bool),
                typeof(ChallengeCertificateBasic), new PropertyMetadata(true));

        /// <summary>
        /// Built on first access to ChallengeTypeList and kept for the life of the window.
        /// </summary>
        private ChallengeTypes _challengeTypes;

        private RelayCommand<string> _buttonCommand;

        /// <summary>
        /// breedList is copied, not kept, so the caller's list is not changed by the added "&lt;All
        /// Breeds&gt;" entry or by the sort.
        /// </summary>
        public ChallengeCertificateBasic(Show show, List<Breed> breedList)
        {
            InitializeComponent();

            ShowDates = new List<ShowHelperForReportSelector>();
            BreedList = new List<Breed>();
            // BreedID -1 marks the "all breeds" choice and is the initial selection. It is sorted
            // by name along with the real breeds, so its position depends on how "<" compares with
            // their first letters.
            Breed breed = new Breed { BreedID = -1, BreedName = "<All Breeds>" };
            SelectedBreed = breed;
            BreedList.Add(breed);
            breedList.ForEach(x => BreedList.Add(x));
            // Replaces the list with a new sorted one. This is safe only because it happens before
            // DataContext is set, since BreedList has no change notification.
            BreedList = BreedList.OrderBy(x => x.BreedName).ToList();

            Show = show;
            IsMultiDayShow = show.IsMultiDayShow;
            // Single-day shows leave ShowDates empty; SelectedShowDates then uses Show.ShowDate
            // instead.
            if (IsMultiDayShow)
            {
                ShowDates = new List<ShowHelperForReportSelector>();
                // Dates go in a fixed order of Wed, Fri, Sat, Sun, and null days are skipped. For
                // example, a show with only Sat and Sun set offers two entries.
                if (Show.ShowDateWed != null)
                {
                    ShowDates.Add(new ShowHelperForReportSelector(Show.ShowDateWed.Value, true));
                }
                if (Show.ShowDateFri != null)
                {
                    ShowDates.Add(new ShowHelperForReportSelector(Show.ShowDateFri.Value, true));
                }
                if (Show.ShowDateSat != null)
                {
                    ShowDates.Add(new ShowHelperForReportSelector(Show.ShowDateSat.Value, true));
                }
                if (Show.ShowDateSun != null)
                {
                    ShowDates.Add(new ShowHelperForReportSelector(Show.ShowDateSun.Value, true));
                }
            }

            // Set last, so bindings to the plain properties Show and BreedList read their final
            // values once rather than needing change notification.
            this.DataContext = this;
        }

        public Show Show { get; set; }

        public List<Breed> BreedList { get; set; }

        public ChallengeTypes ChallengeTypeList
        {
            get
            {
                // Setting SelectedChallengeType here triggers its callback, which saves the
                // initial choice straight back to the settings.
                if (_challengeTypes == null)
                {
                    _challengeTypes = new ChallengeTypes(Properties.Settings.Default.DefaultChallengeType);
                    SelectedChallengeType = _challengeTypes
                         .Where(x => x.IsSelected == true)
                         .FirstOrDefault();
                }

                return _challengeTypes;
            }
        }

        /// <summary>
        /// This is backed by the dependency property registered as ShowDatesProperty, under the
        /// name "ShowDates".
        /// </summary>
        public List<ShowHelperForReportSelector> ShowDates
        {
            get { return (List<ShowHelperForReportSelector>)GetValue(ShowDatesProperty); }
            set { SetValue(ShowDatesProperty, value); }
        }

        public ChallengeType SelectedChallengeType
        {
            get { return (ChallengeType)GetValue(SelectedChallengeTypeProperty); }
            set { SetValue(SelectedChallengeTypeProperty, value); }
        }

        public bool IsChallengeCert
        {
            get { return (bool)GetValue(IsChallengeCertProperty); }
            set { SetValue(IsChallengeCertProperty, value); }
        }

        public bool IsNeuter
        {
            get { return (bool)GetValue(IsNeuterProperty); }
            set { SetValue(IsNeuterProperty, value); }
        }

        public string OverrideJudgeName
        {
            get { return (string)GetValue(OverrideJudgeNameProperty); }
            set { SetValue(OverrideJudgeNameProperty, value); }
        }

        public bool IsMultiDayShow
        {
            get { return (bool)GetValue(IsMultiDayShowProperty); }
            set { SetValue(IsMultiDayShowProperty, value); }
        }

        public Breed SelectedBreed
        {
            get { return (Breed)GetValue(SelectedBreedProperty); }
            set { SetValue(SelectedBreedProperty, value); }
        }

        public bool IncludeDate
        {
            get { return (bool)GetValue(IncludeDateProperty); }
            set { SetValue(IncludeDateProperty, value); }
        }

        public bool IncludeJudge
        {
            get { return (bool)GetValue(IncludeJudgeProperty); }
            set { SetValue(IncludeJudgeProperty, value); }
        }

        /// <summary>
        /// Multi-day shows return the ticked dates in Wed, Fri, Sat, Sun order, or an empty list if
        /// none are ticked. Other shows always return a single item holding Show.ShowDate. It reads
        /// Show.IsMultiDayShow, not the IsMultiDayShow property, so changing that property later
        /// has no effect here.
        /// </summary>
        public List<DateTime> SelectedShowDates
        {
            get
            {
                if (Show.IsMultiDayShow)
                {
                    return ShowDates.Where(x => x.IsSelected).Select(x => x.EventDate).ToList();
                }
                else
                {
                    return new List<DateTime>() { Show.ShowDate };
                }
            }
        }
        
        /// <summary>
        /// Created on first read and reused afterwards. Assigning a new command replaces it for
        /// later reads.
        /// </summary>
        public RelayCommand<string> ButtonCommand
        {
            get
            {
                return _buttonCommand
                    ?? (_buttonCommand = new RelayCommand<string>(
                    param => { DoButtonCommand(param); }));
            }

            set => _buttonCommand = value;
        }

        private void DoButtonCommand(string param)
        {
            // Setting DialogResult ends a window opened with ShowDialog, which returns that value.
            // Any parameter other than "OK" or "Cancel" is ignored and leaves the window open.
            switch (param)
            {
                case "OK":
                    DialogResult = true;
                    break;

                case "Cancel":
                    DialogResult = false;
                    break;
            }
        }
    }
}
