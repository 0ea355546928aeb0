/*
 * Main WPF window for editing a Declare process model and generating XES logs from it. Activities
 * appear as tree view items, each carrying data attributes stored once by name in the model's data
 * dictionary and shared across activities. Constraints link one or two activities and live in a
 * list bound to the model. Nothing works until Window_Loaded runs, because it builds the
 * constraint type list and calls Init, which creates the model; import replaces the model through
 * the same Init path. Export, import and log generation go through Storage and Integration, and
 * generatorAvailable, set at load, decides whether constraint functions are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MPDeclareUI.Models;
using Microsoft.Win32;
using System.IO;

namespace MPDeclareUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Null until Init runs from Window_Loaded; Init replaces it on each import, so other code
        /// should read it fresh rather than keep a reference.
        /// </summary>
        DeclareModel model;
        /// <summary>
        /// Filled once in Window_Loaded; import looks up saved constraints here by Name and
        /// HasNumericParam.
        /// </summary>
        List<ConstraintType> constraintTypes;

        /// <summary>
        /// Cleared at load if JAVA_HOME is unset or the generator jar is missing; while false,
        /// constraint functions are not checked.
        /// </summary>
        bool generatorAvailable = true;

        public MainWindow()
        {
            // Only builds the XAML tree; the model and constraint types are created later in
            // Window_Loaded.
            InitializeComponent();
        }

        private void addActivityClick(object sender, RoutedEventArgs e)
        {
            // An activity name must be non-empty and unique; duplicates are matched with an exact,
            // case-sensitive string comparison.
            var name = activityNameTextBox.Text;
            if(string.IsNullOrEmpty(name))
            {
                ShowTooltip("Activity name should not be empty");
                return;
            }
            if (model.Activities.Any(i => i.Name == name))
            {
                ShowTooltip(string.Format("Activity {0} already exists", name));
                return;
            }

            
            // The text box is cleared only on success, so a rejected name stays available for
            // editing.
            AddActivity(name)
                .OnSuccess(() => activityNameTextBox.Text = string.Empty)
                .OnError(msg => ShowTooltip(msg));
            

            activityNameTextBox.Focus();
        }

        /// <summary>
        /// Returns an Error result instead of throwing, so the click handler and the import
        /// callback can both use it; the duplicate check is repeated here because import skips
        /// addActivityClick.
        /// </summary>
        private Error AddActivity(string name)
        {
            if (model.Activities.Any(i => i.Name == name)) return Error.Fail(string.Format("Activity {0} already exists", name));

            var activity = new Activity { Name = name };

            // Each activity gets its own TreeViewItem whose Header is the Activity, and
            // removeClick and the attribute handlers cast that Header back to Activity.
            var item = new TreeViewItem { DisplayMemberPath = "DisplayName" };
            activity.BindData(item);

            treeView.Items.Add(item);
            item.Header = activity;

            // The tree and model.Activities are kept in step by hand; the tree is not bound to the
            // model, which is why CleanState clears it separately.
            model.Activities.Add(activity);

            return Error.Success;
        }


        /// <summary>
        /// Every message is anchored to activityNameTextBox, whatever control caused it; delay is
        /// in milliseconds and defaults to one second.
        /// </summary>
        void ShowTooltip(string text, int delay = 1000)
        {
            var tip= new ToolTip { Content = text };
            
            
            activityNameTextBox.ToolTip = tip;
            // The close is scheduled from Opened, so the countdown starts once the tip is actually
            // shown; a later call replaces the text box's tooltip with a new one.
            tip.Opened += async (o,args) =>
            {
                var toolTip = (o as ToolTip);
                await Task.Delay(delay);
                toolTip.IsOpen = false;
            };
            
            
            tip.IsOpen = true;
        }

        private void removeClick(object sender, RoutedEventArgs e)
        {
            // The selection can be an activity row (a TreeViewItem) or an attribute shown beneath
            // one (an AttributeWrapper), and each kind is removed differently.
            var selected = treeView.SelectedItem;
            if(selected == null)
            {
                ShowTooltip("Nothing is selected");
                return;
            }
            if (selected is TreeViewItem)
            {
                
                var activity = (Activity)(selected as TreeViewItem).Header;
                
                // The activity is removed only if any constraints using it were removed too or
                // none existed; cancelling the prompt leaves everything unchanged.
                if(CascadeDeleteConstraints(activity))
                {
                    model.Activities.Remove(activity);
                    treeView.Items.Remove(selected);
                }

            }
            if (selected is AttributeWrapper)
            {
                var item = selected as AttributeWrapper;
                // The attribute is unbound only from its owning activity; the shared entry in
                // model.Data stays.
                item.Parent.RemoveData(item.Name);
            }
        }

        private bool CascadeDeleteConstraints(Activity selectedActivity)
        {
            // Materialized with ToList so the loop below can remove items from model.Constraints
            // while iterating over this copy.
            var constraints = model.Constraints.Where(i => i.A == selectedActivity || i.B == selectedActivity).ToList();

            if(constraints.Count >0)
            {
                
                // The tripled braces produce literal braces around the list, e.g. two constraints
                // c1 and c2 on activity X give "Following constraints {c1, c2} use activity X
                // ...".
                var result = MessageBox.Show(
                    string.Format("Following constraints {{{0}}} use activity {1} and will be deleted as well",
                    string.Join(", ", constraints),
                    selectedActivity.Name),"",MessageBoxButton.OKCancel);

                if(result == MessageBoxResult.OK)
                    foreach(var i in constraints)
                        model.Constraints.Remove(i);
                else
                    return false;

            }
            // With no constraints referencing the activity, no prompt appears and deletion
            // proceeds.
            return true;
        }

        private void addEnumDataClick(object sender, RoutedEventArgs e)
        {
            if(string.IsNullOrEmpty(enumDataTextBox.Text))
            {
                ShowTooltip("Attribute name cannot be empty", 1000);
                return;
            }
            if (enumValuesListBox.Items.Count == 0)
            {
                ShowTooltip("Attribute should have at least one value");
                return;
            }

            var selected = treeView.SelectedItem;
            // An attribute row may be selected instead of an activity, and that is rejected here;
            // attributes can only be attached to activities.
            if (selected == null ||  !(selected is TreeViewItem))
            {
                ShowTooltip("Activity not selected. Select an activity for this attribute and try again", 3000);
                return;
            }
            var item = (TreeViewItem)selected;
            var activity = (Activity)item.Header;


            var data = new EnumData { Name = enumDataTextBox.Text };
            // Values come from the list box as entered, in order, and duplicate values are not
            // filtered out.
            foreach(var enumData in enumValuesListBox.Items)
                data.Values.Add((string)enumData);

            // The editor is cleared only when the attribute was actually attached, so a declined
            // replace or duplicate leaves the input for correction.
            if(DupCheckAndAdd(activity, data))
            {
                enumValuesListBox.Items.Clear();
                enumDataTextBox.Clear();
            }
        }

        private void addNumDataClick(object sender, RoutedEventArgs e)
        {
            var name = numDataTextBox.Text;
            if (string.IsNullOrEmpty(name))
            {
                ShowTooltip("Attribute name cannot be empty", 1000);
                return;
            }

            if (typeComboBox.SelectedItem == null)
            {
                ShowTooltip("Type is not selected", 1000);
                return;
            }

            if(string.IsNullOrEmpty(minValueTextBox.Text))
            {
                ShowTooltip("'from' value cannot be empty", 1000);
                return;
            }
            if (string.IsNullOrEmpty(maxValueTextBox.Text))
            {
                ShowTooltip("'to' value cannot be empty", 1000);
                return;
            }

            var selected = treeView.SelectedItem;
            if (selected == null || !(selected is TreeViewItem))
            {
                ShowTooltip("Activity not selected. Select an activity for this attribute and try again", 3000);
                return;
            }
            var item = (TreeViewItem)selected;
            var activity = (Activity)item.Header;

            NumericData data;
            // Index 0 of typeComboBox means integer and any other index means float;
            // treeViewSelectedItemChanged uses the same mapping in reverse.
            if (typeComboBox.SelectedIndex == 0)
            {
                int f, t;
                // Parsing uses the current culture; From and To are not compared, so a range with
                // From greater than To is accepted.
                if (!int.TryParse(minValueTextBox.Text, out f))
                {
                    ShowTooltip("'from' value should be valid integer", 1000);
                    return;
                }
                if (!int.TryParse(maxValueTextBox.Text, out t))
                {
                    ShowTooltip("'to' value should be valid integer", 1000);
                    return;
                }
                data = new IntegerData { Name = name, Type = "integer", From = f, To = t };
            }
            else
            {
                double f, t;
                if (!double.TryParse(minValueTextBox.Text, out f))
                {
                    ShowTooltip("'from' value should be valid number", 1000);
                    return;
                }

                if (!double.TryParse(maxValueTextBox.Text, out t))
                {
                    ShowTooltip("'to' value should be valid number", 1000);
                    return;
                }

                data = new FloatData { Name = name, Type = "float", From = f, To = t };
            }

            DupCheckAndAdd(activity, data);
        }

        /// <summary>
        /// Attributes are global by name: if the name exists with different content, the user may
        /// be asked to replace it for every activity; after that the name must not already be bound
        /// to this activity. Returns true only when the attribute was bound.
        /// </summary>
        private bool DupCheckAndAdd(Activity activity, DataAttribute dataItem)
        {
            var name = dataItem.Name;
            if (model.Data.ContainsKey(name))
            {
                // Equal content means the existing definition is reused without a prompt.
                if (!model.Data[name].Equals(dataItem))
                {
                    if (!TryReplaceDuplicate(dataItem, name))
                    {
                        return false;
                    }
                    
                }
            }
            // Checked after any replacement, so a replace can succeed even if this activity ends
            // up rejecting the binding as already added.
            if (activity.ContainsData(name))
            {
                ShowTooltip("Already added", 1000);
                return false;
            }
            AddData(dataItem);
            BindData(activity, dataItem);
            return true;
        }

        private bool TryReplaceDuplicate(DataAttribute dataItem, string name)
        {
            // The user is only asked when some activity uses the attribute; with RefCount zero the
            // old definition is silently overwritten.
            if (model.Data[name].RefCount > 0)
            {
                var result = MessageBox.Show(string.Format("Data attribute {0} already exist with different values ({1}). Do you want to replace it?", name, model.Data[name]), "", MessageBoxButton.YesNo);
                if (result != MessageBoxResult.Yes)
                    return false;
            }
            // The use count moves to the new definition so references held by existing bindings
            // stay counted.
            dataItem.RefCount = model.Data[name].RefCount;
            model.Data[name] = dataItem;
            // Activities holding this name are told the definition changed so their displayed
            // values can refresh.
            NotifyDataUpdate(name);
            return true;
        }

        private void NotifyDataUpdate(string name)
        {
            foreach (var a in model.Activities)
                a.NotifyDataUpdate(name);
        }

        /// <summary>
        /// Overwrites any entry with the same name without checking.
        /// </summary>
        public void AddData(DataAttribute dataItem)
        {
            model.Data[dataItem.Name] = dataItem;
        }

        public void BindData(Activity activity, DataAttribute dataItem)
        {
            // The wrapper gets the dictionary and the name, not the attribute object, so the
            // binding is tied to whatever entry the name maps to.
            activity.AddData(new AttributeWrapper(model.Data, dataItem.Name));
        }

        private void addValueClick(object sender, RoutedEventArgs e)
        {
            // Whitespace-only values are rejected here, but the attribute name check in
            // addEnumDataClick only rejects empty text.
            if(string.IsNullOrWhiteSpace(enumValueTextBox.Text))
            {
                ShowTooltip("Cannot add empty value", 1000);
                return;
            }
            enumValuesListBox.Items.Add(enumValueTextBox.Text);
            enumValueTextBox.Clear();


        }

        private void removeValueClick(object sender, RoutedEventArgs e)
        {
            if(enumValuesListBox.SelectedItem != null)
                enumValuesListBox.Items.RemoveAt(enumValuesListBox.SelectedIndex);
            else
                ShowTooltip("Nothing selected", 1000);
        }

        private void clearValuesClick(object sender, RoutedEventArgs e)
        {
            enumValuesListBox.Items.Clear();
        }

        private void treeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Selecting an activity returns here and leaves the editor fields unchanged.
            if (!(treeView.SelectedItem is AttributeWrapper)) return;
            var i = treeView.SelectedItem as AttributeWrapper;
            // Loads the attribute into the editor that created it so it can be edited and added
            // again; DupCheckAndAdd then decides on replacement.
            if (model.Data[i.Name] is EnumData)
            {
                var data = model.Data[i.Name] as EnumData;
                enumDataTextBox.Text = data.Name;
                
                enumValuesListBox.Items.Clear();

                data.Values.ForEach(j => enumValuesListBox.Items.Add(j));
                
            }

            if (model.Data[i.Name] is IntegerData)
            {
                var data = model.Data[i.Name] as IntegerData;
                numDataTextBox.Text = data.Name;

                // Index 0 is integer and 1 is float, matching the choice in addNumDataClick.
                typeComboBox.SelectedIndex = 0;

                minValueTextBox.Text = data.From.ToString();
                maxValueTextBox.Text = data.To.ToString();


            }

            if (model.Data[i.Name] is FloatData)
            {
                var data = model.Data[i.Name] as FloatData;
                numDataTextBox.Text = data.Name;

                typeComboBox.SelectedIndex = 1;

                minValueTextBox.Text = data.From.ToString();
                maxValueTextBox.Text = data.To.ToString();


            }

        }

        private void constraintComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var c = (ConstraintType)constraintComboBox.SelectedItem;
            // Shows the activity B fields only for binary types and the N field only for types
            // with a numeric parameter.
            gridB.Visibility = c.IsBinary ? Visibility.Visible : Visibility.Collapsed;
            gridN.Visibility = c.HasNumericParam ? Visibility.Visible : Visibility.Collapsed;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            constraintTypes = new List<ConstraintType>();
                
            // The fourth argument is true only for the count templates ("Existence N", "Exactly",
            // "Absence N") and the fifth for two-activity templates; pairs like Existence and
            // Existence N share a name and differ only in that flag, which the import lookup
            // relies on.
            constraintTypes.Add(new ConstraintType("Init","Init", "Activity {0} is always the first", false, false));
            constraintTypes.Add(new ConstraintType("Existence","Existence", "Activity {0} should occur at least once", false, false));
            constraintTypes.Add(new ConstraintType("Existence","Existence N", "Activity {0} should occur at least {1} times", true, false));
            constraintTypes.Add(new ConstraintType("Exactly","Exactly", "Activity {0} should occur exactly {1} times", true, false));
            constraintTypes.Add(new ConstraintType("Absence","Absence", "Activity {0} never occurs", false, false));
            constraintTypes.Add(new ConstraintType("Absence","Absence N", "Activity {0} occurs at most {1} time", true, false));

            constraintTypes.Add(new ConstraintType("Choice","Choice", "Either activity {0} or activity {1} should occur", false, true));
            constraintTypes.Add(new ConstraintType("ExclusiveChoice","Exclusive choice", "Either activity {0} or activity {1} should occur but not both", false, true));
            constraintTypes.Add(new ConstraintType("RespondedExistence",  "Responded existence", "If activity {0} occurs activity {1} should occur as well", false, true));
            constraintTypes.Add(new ConstraintType("Response", "Response", "Activity {0} should be followed by activity {1}", false, true));
            constraintTypes.Add(new ConstraintType("AlternateResponse", "Alternate response", "Activity {0} should be followed by activity {1} without other {0} in between", false, true));
            constraintTypes.Add(new ConstraintType("ChainResponse", "Chain response", "Activity {0} should be immediately followed by activity {1}", false, true));

            constraintTypes.Add(new ConstraintType("Precedence", "Precedence", "Activity {0} should be preceded by activity {1}", false, true));
            constraintTypes.Add(new ConstraintType("AlternatePrecedence", "Alternate precedence", "Activity {0} should be preceded by activity {1} without other {0} in between", false, true));
            constraintTypes.Add(new ConstraintType("ChainPrecedence", "Chain precedence", "Activity {0} can occur only immediately after activity {1}", false, true));
            
            constraintTypes.Add(new ConstraintType("NotRespondedExistence", "Not responded existence", "If activity {0} occurs activity {1} cannot occur", false, true));
            constraintTypes.Add(new ConstraintType("NotResponse", "Not response", "Activity {0} cannot be foolowed by activity {1}", false, true));
            constraintTypes.Add(new ConstraintType("NotPrecedence", "Not precedence", "Activity {0} cannot be preceded by activity {1}", false, true));
            constraintTypes.Add(new ConstraintType("NotChainResponse", "Not chain response", "Activity {0} cannot be immediately followed by activity {1}", false, true));
            constraintTypes.Add(new ConstraintType("NotChainPrecedence", "Not chain precedence", "Activity {0} cannot occur immediately after activity {1}", false, true));

            // The combo box holds the ConstraintType objects themselves, which addConstraint_Click
            // casts back.
            constraintTypes.ForEach(i => constraintComboBox.Items.Add(i));

            // Must run before any handler that reads model.
            Init();

            

            // Only checks that the variable is set, not that Java actually runs; both checks can
            // fire, each with its own message.
            if (Environment.GetEnvironmentVariable("JAVA_HOME") == null)
            {
                generatorAvailable = false;
                MessageBox.Show("java is not in path");
            }

            // A relative path, so the jar is looked for in the current working directory.
            if(!File.Exists("AlloyLogGenerator.jar"))
            {
                generatorAvailable = false;
                MessageBox.Show("Generator not found (AlloyLogGenerator.jar)");
            }
        }

        private void Init()
        {
            // The ItemsSource bindings are reset because a new model means new collections;
            // without this the combo boxes and list would keep showing the old ones.
            model = new DeclareModel();
            activityA.ItemsSource = model.Activities;
            activityB.ItemsSource = model.Activities;
            constraintsListBox.ItemsSource = model.Constraints;
        }

        private void addConstraint_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.constraintComboBox.SelectedItem is ConstraintType))
            {
                ShowTooltip("Type of constraint is not selected", 1000);
                return;
            }
            var cType = (ConstraintType)this.constraintComboBox.SelectedItem;

            // Stays 0 for types without a numeric parameter, and that 0 is passed to the
            // Constraint.
            int n = 0;
            if (cType.HasNumericParam && !int.TryParse(numberTextBox.Text, out n))
            {
                ShowTooltip("N should be a valid number", 1000);
                return;
            }

            if (!(this.activityA.SelectedItem is Activity))
            {
                ShowTooltip("Activity A is not selected", 1000);
                return;
            }

            if (cType.IsBinary && !(this.activityB.SelectedItem is Activity))
            {
                ShowTooltip("Activity B is not selected", 1000);
                return;
            }

            if(generatorAvailable)
            {
                try
                {
                    // Both functions are checked before returning, so both errors can be reported;
                    // the OnError callbacks clear ok to stop the add.
                    bool ok = true;
                    if(!string.IsNullOrWhiteSpace(dataA.Text))
                        Integration.CheckFunction(dataA.Text).OnError(i => { ShowTooltip("Function for activity A is invalid"); ok = false; });

                    if (cType.IsBinary && !string.IsNullOrWhiteSpace(dataB.Text))
                        Integration.CheckFunction(dataB.Text).OnError(i => { ShowTooltip("Function for activity B is invalid: " + i); ok = false; });

                    // A constraint with an invalid function is not added.
                    if (!ok) return;
                }
                catch(Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }


            
            

            // The function texts are stored as typed, even when empty.
            model.Constraints.Add(new Constraint(cType, (Activity)this.activityA.SelectedItem, dataA.Text,(Activity) this.activityB.SelectedItem, dataB.Text,n));        
        }

        private void constraintsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.constraintsListBox.SelectedItem != null)
                constraintDescriptionLabel.Content = ((Constraint)this.constraintsListBox.SelectedItem).Description;
        }

        private void removeConstraint_Click(object sender, RoutedEventArgs e)
        {
            // Removal here does not touch activities; only removeClick cascades.
            if (this.constraintsListBox.SelectedItem is Constraint)
                model.Constraints.Remove((Constraint)this.constraintsListBox.SelectedItem);
            else
                ShowTooltip("Nothing selected",1000);
        }

        private void exportButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog();
            dialog.Filter = "Declare model|*.decl";
            // Saving happens in FileOk, so it runs only when the user confirms a file name.
            dialog.FileOk += (fsender, fe) =>
            {
                Storage.Save(model, dialog.FileName);
            };
            dialog.ShowDialog();
        }

        private void importButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Filter = "Declare model|*.decl";
            dialog.FileOk += (fsender, fe) =>
            {
                // The current model and tree are dropped before loading, and a failed load does
                // not bring them back.
                CleanState();
                // Storage.Load calls back for activities, attribute definitions,
                // activity-attribute bindings by name, and constraints, and each callback rebuilds
                // state through the same methods the UI uses.
                Storage.Load(dialog.FileName,
                    i => AddActivity(i),
                    i => AddData(i),
                    (i, j) => BindData(model.Activities.First(x => x.Name == i), model.Data[j]),
                    i =>
                    {
                        // Saved constraints are matched to types by Name and HasNumericParam; B
                        // uses FirstOrDefault so unary constraints get a null second activity.
                        model.Constraints.Add(new Constraint(
                            constraintTypes.First(x => x.Name == i.Name && x.HasNumericParam == i.HasNumericParam),
                            model.Activities.First(x => x.Name == i.A),
                            i.funcA,
                            model.Activities.FirstOrDefault(x => x.Name == i.B),
                            i.funcB,
                            i.N
                            ));
                    }
                )
                .OnSuccess(() => ShowTooltip("Loaded", 1000))
                .OnError(i => ShowTooltip(i, 10000));
            };
            dialog.ShowDialog();
        }

        void CleanState()
        {
            Init();
            // The tree is not bound to the model, so it must be cleared by hand after Init.
            treeView.Items.Clear();
        }

        private void selectLogFileBtn_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new SaveFileDialog();
            dialog.Filter = "XES log|*.xes";
            dialog.FileOk += (fsender, fe) =>
            {
                // Only records the chosen path; nothing is written until generation.
                outFileTB.Text = dialog.FileName;
            };
            dialog.ShowDialog();
        }

        private void generateBtn_Click(object sender, RoutedEventArgs e)
        {
            if(!generatorAvailable)
            {
                MessageBox.Show("Generator is not available");
            }

            int minLength;
            // Every numeric setting must parse as an integer before the model is saved; ranges and
            // min/max order are not checked here.
            if(!int.TryParse(minLengthTB.Text, out minLength))
            {
                ShowTooltip("Min length is not a number");
                return;
            }
            int maxLength;
            if (!int.TryParse(maxLengthTB.Text, out maxLength))
            {
                ShowTooltip("Max length is not a number");
                return;
            }

            int nTraces;
            if (!int.TryParse(nTracesTB.Text, out nTraces))
            {
                ShowTooltip("Number of traces is not a number");
                return;
            }

            if(string.IsNullOrWhiteSpace(outFileTB.Text))
            {
                ShowTooltip("Log filename is not selected");
                return;
            }
            
            int shuffleBound;

            if(!int.TryParse(shuffleTB.Text, out shuffleBound))
            {
                ShowTooltip("Shuffling value is not a number");
                return;
            }

            int intervalSplits;
            if (!int.TryParse(isTB.Text, out intervalSplits))
            {
                ShowTooltip("Interval splits value is not a number");
                return;
            }

            int maxSameInstances;
            if (!int.TryParse(msiTB.Text, out maxSameInstances))
            {
                ShowTooltip("Max same instances value is not a number");
                return;
            }

            

            // The current model is written to a fixed temporary file in the working directory, and
            // the generator reads it from there; this save is outside the try block.
            Storage.Save(model, "im.tmp");
            try
            {
                // The checkbox values are nullable, so an unset state counts as false.
                Integration.CreateAlloyLog(
                    minLength,
                    maxLength,
                    nTraces,
                    "im.tmp",
                    outFileTB.Text,
                    vacuityCB.IsChecked.GetValueOrDefault(false),
                    negativeCB.IsChecked.GetValueOrDefault(false),
                    eldCB.IsChecked.GetValueOrDefault(false),
                    shuffleBound,
                    maxSameInstances,
                    intervalSplits,
                    uspacesCB.IsChecked.GetValueOrDefault(false)
                    );
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }

        private void fnHelpButton_Click(object sender, RoutedEventArgs e)
        {
            // Static help text on writing attribute conditions; it is only displayed, and nothing
            // in this window parses it.
            MessageBox.Show(@"You can refer to attributes of activity A and B using '.':  'A.TransportType
  'B.PhoneNumber'
Operations on attribute values for enum
  'A.TransportType is Car'
  'A.TransportType is not Car'
  'A.TransportType in (Car, Train)'
  'A.TransportType not in (Car, Train)'
Operations on attribute values for numeric attribute
  'A.Price > 10'
  'A.Price <= 5'
  'A.Angle = 12.4'
Operations can be negated with 'not' and joined with 'and' and 'or':
  'B.Price <= 10 or B.Price>100'
  'not (A.TransportType is Car and B.Price > 100) '
  'A.Angle = 12.4 and A.Angle < 13'
If both A and B have the same data attribute, 'same' and 'different' constraints can be used:
  'same Price'
  'different Group'
");
        }
    }
}
