/*
 * An ItemsControl that moves between the "Normal" and "HasError" visual states of the CommonStates
 * group whenever HasError changes, and mirrors HasError into ShowErrorDisplay. ErrorText is only
 * stored for the template to bind to.
 */
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.UI.Controls
{
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "HasError", GroupName = "CommonStates")]
    public class WarningChrome : ItemsControl
    {
        /// <summary>
        /// The change callback runs on every HasError change and drives both the visual state and
        /// ShowErrorDisplay.
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty =
           DependencyProperty.Register("HasError", typeof(bool), typeof(WarningChrome),
           new FrameworkPropertyMetadata(false, (d, e) =>
           {
               var chrome = d as WarningChrome;
               if (chrome != null)
               {
                   chrome.UpdateVisualState();
               }
           }));

        public static readonly DependencyProperty ErrorTextProperty =
            DependencyProperty.Register("ErrorText", typeof(string), typeof(WarningChrome));
        /// <summary>
        /// Written by UpdateVisualState. A value set directly is overwritten the next time HasError
        /// changes or the template is applied.
        /// </summary>
        public static readonly DependencyProperty ShowErrorDisplayProperty =
            DependencyProperty.Register("ShowErrorDisplay", typeof(bool), typeof(WarningChrome));

        public WarningChrome()
        {
        }

        /// <summary>
        /// A HasError set before the template was applied finds no states, so the state is set
        /// again once the template is there.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateVisualState();
        }
        /// <summary>
        /// Passes true so that transitions animate. GoToState's bool result is ignored, so a
        /// template lacking these states just shows no change.
        /// </summary>
        private void UpdateVisualState()
        {
            if (HasError)
            {
                VisualStateManager.GoToState(this, "HasError", true);
                ShowErrorDisplay = true;
            }
            else
            {
                VisualStateManager.GoToState(this, "Normal", true);
                ShowErrorDisplay = false;
            }
        }
        public bool HasError
        {
            get { return (bool)GetValue(HasErrorProperty); }
            set { SetValue(HasErrorProperty, value); }
        }

        public string ErrorText
        {
            get { return (string)GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }

        public bool ShowErrorDisplay
        {
            get { return (bool)GetValue(ShowErrorDisplayProperty); }
            set { SetValue(ShowErrorDisplayProperty, value); }
        }
    }
}
