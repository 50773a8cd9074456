/*
 * These tests drive MainForm through its named controls. The embedded Tiers resource supplies the
 * expected map list and wave summaries, and protected On... handlers are invoked by reflection to
 * act as user input. Each test builds its own form inside a using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Mw3WaveReminder.Properties;
using Xunit;

namespace Mw3WaveReminder.Tests {
    /// <summary>
    /// Map list, wave summary and full screen, through MainForm as Program builds it, with the
    /// embedded Tiers resource.
    /// </summary>
    public class MainFormTests {

        /// <summary>
        /// Each call deserializes a fresh Tier array, so tests share no tier objects.
        /// </summary>
        private static Tier[] ReadTiers () {
            using (var ms = new MemoryStream(Resources.Tiers)) {
                return (Tier[]) new XmlSerializer(typeof(Tier[])).Deserialize(ms);
            }
        }

        /// <summary>
        /// Splitting on both comma and space with RemoveEmptyEntries turns "A, B" into two names
        /// instead of three.
        /// </summary>
        private static string[] SplitMaps (Tier tier) {
            return tier.Maps.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The search includes nested children because the second argument is true, and Single
        /// throws unless exactly one control has that name.
        /// </summary>
        private static T Find<T> (Form form, string name) where T : Control {
            return (T) form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Calls a protected On... method, as Windows Forms does when the user acts.
        /// </summary>
        private static void Raise (Control control, string method, EventArgs e) {
            // The method is looked up on Control so one lookup works for the form, label and list.
            // NonPublic is needed because the On... methods are protected, and the invocation
            // still reaches any override.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Borderless and maximized must both hold, so either one alone counts as windowed.
        /// </summary>
        private static bool IsFullScreen (Form form) {
            return form.FormBorderStyle == FormBorderStyle.None && form.WindowState == FormWindowState.Maximized;
        }

        [Fact]
        public void ListsEveryMapSortedAndShowsPrompt () {
            using (var form = new MainForm()) {
                // All tiers' maps are flattened and then sorted with the current culture, and the
                // list must match this order item by item.
                var expected = ReadTiers().SelectMany(SplitMaps).OrderBy(m => m, StringComparer.CurrentCulture);
                var list = Find<ListBox>(form, "listBoxMaps");
                Assert.Equal(expected, list.Items.Cast<string>());
                Assert.Equal("MW3 Wave Reminder", form.Text);
                Assert.True(form.TopMost);
                Assert.Equal("Select a Map...", Find<Label>(form, "labelTierInfo").Text);
            }
        }

        [Fact]
        public void PickingMapShowsItsTierSummaryAndClearingShowsPrompt () {
            using (var form = new MainForm()) {
                var list = Find<ListBox>(form, "listBoxMaps");
                var label = Find<Label>(form, "labelTierInfo");
                foreach (var tier in ReadTiers()) {
                    foreach (var map in SplitMaps(tier)) {
                        // The label is checked right after the assignment, so it has to follow the
                        // selection without any further event.
                        list.SelectedItem = map;
                        Assert.Equal(tier.WaveSummary, label.Text);
                    }
                }
                // An earlier tier lists "VillageNight", which holds this name.
                list.SelectedItem = "Village";
                // Single also requires exactly one tier named Hardened.
                Assert.Equal(ReadTiers().Single(t => t.Name == "Hardened").WaveSummary, label.Text);
                // An index of -1 clears the selection, which should bring the prompt back.
                list.SelectedIndex = -1;
                Assert.Equal("Select a Map...", label.Text);
            }
        }

        [Fact]
        public void FullScreenTogglesByKeyAndDoubleClickAndEscapeLeavesThenCloses () {
            using (var form = new MainForm()) {
                // F11 toggles full screen, and a second press restores the Sizable border.
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.F11));
                Assert.True(IsFullScreen(form));
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.F11));
                Assert.False(IsFullScreen(form));
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);

                // Double-clicking either the label or the list toggles the mode.
                Raise(Find<Label>(form, "labelTierInfo"), "OnDoubleClick", EventArgs.Empty);
                Assert.True(IsFullScreen(form));
                Raise(Find<ListBox>(form, "listBoxMaps"), "OnDoubleClick", EventArgs.Empty);
                Assert.False(IsFullScreen(form));

                // Modifier keys stop the toggle, so Shift+F11 and Ctrl+Escape change nothing.
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Shift | Keys.F11));
                Assert.False(IsFullScreen(form));
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.F11));
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.Escape));
                Assert.True(IsFullScreen(form));

                // The first Escape only leaves full screen. A second Escape, pressed while
                // windowed, closes the form, which shows up as IsDisposed.
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.False(IsFullScreen(form));
                Assert.False(form.IsDisposed);
                Raise(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                Assert.True(form.IsDisposed);
            }
        }
    }
}
