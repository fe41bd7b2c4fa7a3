/*
 * Keeps the set of soft desks in a dictionary keyed by GUID string. Each entry is a
 * DeskHandlerHelper holding the desk's serialized layout data and its live SoftDeskForm, and the
 * set is mirrored into the grid on ContextManager.DeskHandlerForm. The whole set is loaded and
 * saved as one BinaryFormatter-serialized ArrayList of helpers, from a file in standalone mode or
 * from a Lumos data resource in plugin mode. Add, copy, import and delete change the dictionary
 * and then call UpdateAvailableDesksTable so the grid rows follow. Each grid row carries its
 * desk's GUID in Tag, which the selection-based methods use to find the entry, so DeskHandlerForm
 * must be set before those methods run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using org.dmxc.lumos.Kernel.Resource;
using org.dmxc.lumos.Kernel.Input;


namespace SoftDesk
{
    public class DeskHandler
    {
        /// <summary>
        /// Set true after a successful load or a full save, and false after add, copy, delete,
        /// import or a single SaveDesk. SaveAllDesks sets it true only after its per-desk SaveDesk
        /// calls have cleared it.
        /// </summary>
        public bool myDesksSaved = false;

        /// <summary>
        /// Raised through OnControlAdded and OnControlRemoved, with the desk form as sender.
        /// </summary>
        public event DeskControlsChangedEvent ControlAddedToDesk;
        public event DeskControlsChangedEvent ControlRemovedFromDesk;

        /// <summary>
        /// Raises the event only when a handler is attached, so a missing subscriber is not an
        /// error.
        /// </summary>
        public void OnControlAdded(SoftDeskForm sender, IInputChannel control)
        {
            if(ControlAddedToDesk != null)
                ControlAddedToDesk(sender, control);
        }

        public void OnControlRemoved(SoftDeskForm sender, IInputChannel control)
        {
            if (ControlRemovedFromDesk != null)
                ControlRemovedFromDesk(sender, control);
        }

        /// <summary>
        /// Subscribed to every desk form, so renaming a desk refreshes the name column of the grid.
        /// </summary>
        private void Form_TextChanged(object sender, EventArgs e)
        {
            this.UpdateAvailableDesksTable();
        }

        //Use instead of DataGrdiView
        private Dictionary<string, DeskHandlerHelper> myAvailableDesks = new Dictionary<string, DeskHandlerHelper>();

        /// <summary>
        /// Names the Lumos data resource that plugin mode loads from and saves to. SaveAllDesks
        /// reuses this Name, so both directions address the same resource.
        /// </summary>
        private readonly LumosResourceMetadata myMetaData =
            new LumosResourceMetadata("Softdeskdata.dat", ELumosResourceType.DATA);

        
        /// <summary>
        /// Publishes the instance so other parts reach the handler through ContextManager.
        /// </summary>
        public DeskHandler()
        {
            ContextManager.DeskHandler = this;
        }

        /// <summary>
        /// File.Exists(null) is false, so in standalone mode this overload reads nothing and ends
        /// with an empty desk set and a return of 1.
        /// </summary>
        public int LoadAvailableDesks()
        {
            //Load Available Desks
            return LoadAvailableDesks(null);
        }
        /// <summary>
        /// Returns 0 when reading or deserializing fails, leaving the current desks untouched. It
        /// returns 1 otherwise, including when the file is missing or empty, in which case the desk
        /// set is cleared.
        /// </summary>
        public int LoadAvailableDesks(string Path)
        {
            //Load Available Desks
            ArrayList myAvailableDesksArrayList = null;
            BinaryFormatter myBinaryFormatter = new BinaryFormatter();
            // The binder resolves the types named in the stream while reading.
            myBinaryFormatter.Binder = new DeskFileBinder();

            if (ContextManager.Mode == ESoftDeskMode.Standalone)
            {
                if (File.Exists(Path))
                {
                    FileStream myFileStream = new FileStream(Path, FileMode.Open);

                    // An empty file leaves the list null, so the load continues and ends with no
                    // desks.
                    if (myFileStream.Length > 0)
                    {
                        try
                        {
                            myAvailableDesksArrayList = (ArrayList)myBinaryFormatter.Deserialize(myFileStream);
                        }
                        catch (Exception)
                        {
                            // The stream is closed before the early return, and the return comes
                            // before the Clear below, so the existing desks survive a bad file.
                            myFileStream.Close();
                            return 0; //Error somehow
                        }
                    }
                    myFileStream.Close();
                }
            }
            else if (ContextManager.Mode == ESoftDeskMode.LumosPlugin)
            {
                try
                {
                    // Any exception, including a missing resource, makes the method return 0
                    // before the current set is cleared.
                    LumosResource myLumosResource =
                            Lumos.GUI.Resource.ResourceManager.getInstance().loadResource(EResourceAccess.LOCAL, EResourceType.DATA,
                                                                                          myMetaData);
                    MemoryStream myMemoryStream = new MemoryStream(myLumosResource.RawData);
                    myAvailableDesksArrayList = (ArrayList)myBinaryFormatter.Deserialize(myMemoryStream);
                }
                catch (Exception)
                {
                    return 0;
                }
            }

            // Runs only after a successful read or when there was nothing to read.
            myAvailableDesks.Clear();

            if (myAvailableDesksArrayList != null)
            {
                //Add loaded Desks to WindowManager
                foreach (DeskHandlerHelper Helper in myAvailableDesksArrayList)
                {
                    // Dictionary.Add throws ArgumentException if two loaded helpers share a GUID.
                    myAvailableDesks.Add(Helper.GUID, Helper);
                    SoftDeskForm Form = new SoftDeskForm(Helper.GUID);
                    // The form is built and restored here but not shown; LoadDesk or EditDesk
                    // shows it later.
                    Form.Restore(this.myAvailableDesks[Helper.GUID].Data);
                    myAvailableDesks[Helper.GUID].Form = Form;

                    // These subscriptions keep the grid's design-mode and name cells in step with
                    // the form.
                    Form.DesignmodeChanged +=  Desk_DesignmodeChanged;
                    Form.TextChanged += Form_TextChanged;
                }
            }
            this.UpdateAvailableDesksTable();
            myDesksSaved = true;
            return 1;
        }


        /// <summary>
        /// Finds the row whose Tag equals the sender's GUID and copies its design mode into column
        /// 1.
        /// </summary>
        public void Desk_DesignmodeChanged(object sender, EventArgs e)
        {
            SoftDeskForm SDF = (SoftDeskForm)sender;
            foreach (DataGridViewRow DGVRow in ContextManager.DeskHandlerForm.dGV_AvailableDesks.Rows)
            {
                if ((string)DGVRow.Tag == SDF.GUID) DGVRow.Cells[1].Value = SDF.Designmode;
            }
        }

        /// <summary>
        /// Reconciles the grid with the dictionary. Known rows are updated, unknown rows are
        /// removed, and missing desks get new rows. Example: with desks {A, B} and rows {A, C}, row
        /// A is refreshed, C is removed and B is appended.
        /// </summary>
        private void UpdateAvailableDesksTable()
        {
            List<string> CurrentTabs = new List<string>();
            List<DataGridViewRow> RemoveRows = new List<DataGridViewRow>();

            foreach (DataGridViewRow DGVRow in ContextManager.DeskHandlerForm.dGV_AvailableDesks.Rows)
            {
                if (this.myAvailableDesks.ContainsKey((string) DGVRow.Tag))
                {
                    DGVRow.Cells[0].Value = this.myAvailableDesks[(string) DGVRow.Tag].Form.Text;
                    DGVRow.Cells[1].Value = this.myAvailableDesks[(string) DGVRow.Tag].Form.Designmode;

                    CurrentTabs.Add((string) DGVRow.Tag);
                }
                else
                {
                    // Removal is deferred to a second pass so the Rows collection is not changed
                    // while it is being enumerated.
                    RemoveRows.Add(DGVRow);
                }
            }

            foreach (DataGridViewRow DGVRow in RemoveRows)
                ContextManager.DeskHandlerForm.dGV_AvailableDesks.Rows.Remove(DGVRow);

            foreach(DeskHandlerHelper DHH in this.myAvailableDesks.Values)
            {
                if (!CurrentTabs.Contains(DHH.GUID))
                {
                    DataGridViewRow DGVRow = new DataGridViewRow();
                    DGVRow.CreateCells(ContextManager.DeskHandlerForm.dGV_AvailableDesks);

                    // A new row shows the helper's Name and has no design-mode value yet; the next
                    // update overwrites both from the form.
                    DGVRow.Cells[0].Value = DHH.Name;
                    DGVRow.Tag = DHH.GUID;

                    ContextManager.DeskHandlerForm.dGV_AvailableDesks.Rows.Add(DGVRow);
                }
            }
            ContextManager.DeskHandlerForm.dGV_AvailableDesks.Refresh();
        }

        /// <summary>
        /// Passes a null path, which only the plugin branch does not use.
        /// </summary>
        public void SaveAllDesks()
        {
            //Save all Desks
            this.SaveAllDesks(null);
        }
        /// <summary>
        /// Each form's current layout is first copied into its helper, so the serialized helpers
        /// hold live state, not the last stored state.
        /// </summary>
        public void SaveAllDesks(string Path)
        {
            //Save all Desks
            ArrayList AvailableDesks = new ArrayList();
            BinaryFormatter myBinaryFormatter = new BinaryFormatter();

            foreach (DeskHandlerHelper DHH in this.myAvailableDesks.Values)
            {
                // SaveDesk also refreshes the grid name and clears myDesksSaved, which is set back
                // to true at the end.
                this.SaveDesk(DHH.Form);
                AvailableDesks.Add(DHH);
            }

            if (ContextManager.Mode == ESoftDeskMode.Standalone)
            {
                // FileMode.Create replaces any existing file.
                FileStream myFileStream = new FileStream(Path, FileMode.Create);
                myBinaryFormatter.Serialize(myFileStream, AvailableDesks);
                myFileStream.Close();
            }
            else if (ContextManager.Mode == ESoftDeskMode.LumosPlugin)
            {
                MemoryStream myMemoryStream = new MemoryStream();
                myBinaryFormatter.Serialize(myMemoryStream, AvailableDesks);

                // Uses the same name as myMetaData, so a later LoadAvailableDesks reads this data
                // back.
                LumosResource MyLumosResource = new LumosResource(this.myMetaData.Name, myMemoryStream.ToArray());
                Lumos.GUI.Resource.ResourceManager.getInstance().saveResource(EResourceType.DATA, MyLumosResource);
            }

            this.myDesksSaved = true;
        }

        /// <summary>
        /// Creates a desk with a fresh GUID, shows it and switches it to design mode.
        /// </summary>
        public void AddDesk()
        {
            //Add new Desk
            string GUID = System.Guid.NewGuid().ToString();
            SoftDeskForm NewForm = new SoftDeskForm(GUID);

            // The helper starts with the new form's Save() output, so a desk saved without edits
            // still has layout data.
            myAvailableDesks.Add(GUID, new DeskHandlerHelper(GUID, NewForm.Save()));

            myAvailableDesks[GUID].Form = NewForm;

            NewForm.DesignmodeChanged += this.Desk_DesignmodeChanged;
            NewForm.TextChanged += Form_TextChanged;

            this.UpdateAvailableDesksTable();
            if (ContextManager.Mode == ESoftDeskMode.LumosPlugin)
            {
                // In plugin mode a Hidden or Unknown dock state is first shown floating. The
                // second Show then reuses whatever DockState the form now has; for example,
                // Unknown becomes Float, and Float is shown again.
                if (NewForm.DockState == DockState.Hidden || NewForm.DockState == DockState.Unknown) NewForm.Show(Lumos.GUI.WindowManager.getInstance().MainFormWindow.DockPanel, DockState.Float);
                NewForm.Show(Lumos.GUI.WindowManager.getInstance().MainFormWindow.DockPanel, NewForm.DockState);
            }
            else
            {
                NewForm.Show();
            }
            // Design mode is switched on after the form is shown.
            NewForm.Designmode = true;
            this.myDesksSaved = false;
        }

        /// <summary>
        /// Copies the selected desk under a new GUID; the copy's form is created but not shown.
        /// </summary>
        public void CopyDesk()
        {
            //Copy Desk
            if (ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows.Count > 0)
            {

                // Only the first selected row is used, and its Tag holds the desk GUID.
                string selectedDesk = (string)ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows[0].Tag;
                string copyDeskGUID = System.Guid.NewGuid().ToString();

                DeskHandlerHelper newDeskHandlerHelper = new DeskHandlerHelper(copyDeskGUID, (ArrayList)this.myAvailableDesks[selectedDesk].Data.Clone());

                this.myAvailableDesks.Add(copyDeskGUID, newDeskHandlerHelper);

                newDeskHandlerHelper.Form = new SoftDeskForm(copyDeskGUID);
                // ArrayList.Clone is shallow. The helper and the form each get their own list, but
                // the list elements are shared with the source desk.
                newDeskHandlerHelper.Form.Restore((ArrayList)this.myAvailableDesks[selectedDesk].Data.Clone());

                newDeskHandlerHelper.Form.DesignmodeChanged += Desk_DesignmodeChanged;
                newDeskHandlerHelper.Form.TextChanged += Form_TextChanged;
                this.UpdateAvailableDesksTable();
                
            }
            this.myDesksSaved = false;
        }

        /// <summary>
        /// With edit true, the desk is shown if hidden and design mode is turned on. With edit
        /// false, only design mode is turned off.
        /// </summary>
        public void EditDesk(bool edit)
        {
            //Start Editmode
            if (ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows.Count > 0)
            {
                string selectedDesk = (string)ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows[0].Tag;
            
                if (edit)
                {
                    SoftDeskForm Form = this.myAvailableDesks[selectedDesk].Form;
                    // Uses the form's own hidden flag rather than Visible to decide whether to
                    // show it again.
                    if (Form.IsReallyHidden)
                    {
                        if (ContextManager.Mode == ESoftDeskMode.LumosPlugin)
                        {
                            if (Form.DockState == DockState.Hidden || Form.DockState == DockState.Unknown) Form.Show(Lumos.GUI.WindowManager.getInstance().MainFormWindow.DockPanel, DockState.Float);
                            else Form.Show(Lumos.GUI.WindowManager.getInstance().MainFormWindow.DockPanel, Form.DockState);
                        }
                        else
                        {
                            Form.Show();
                        }
                    }
                    Form.Designmode = true;
                }
                else
                {
                    if(myAvailableDesks[selectedDesk].Form != null) myAvailableDesks[selectedDesk].Form.Designmode = false;
                }

                // Returns focus to the handler window after the desk form may have taken it.
                ContextManager.DeskHandlerForm.Focus();
            }
        }

        /// <summary>
        /// Deletion deregisters the input layer, closes and disposes the form, then drops the
        /// entry. Close alone would only hide the form, because SoftDeskForm cancels closing, so
        /// Dispose is what ends it.
        /// </summary>
        public void DeleteDesk()
        {
            
            //Delete Desk
            if (ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows.Count > 0)
            {
                string selectedDesk = (string)ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows[0].Tag;

                myAvailableDesks[selectedDesk].Form.DeregisterInputLayer();
                myAvailableDesks[selectedDesk].Form.Close();
                myAvailableDesks[selectedDesk].Form.Dispose();

                myAvailableDesks.Remove(selectedDesk);

                this.UpdateAvailableDesksTable();
            }

            this.myDesksSaved = false;
        }

        /// <summary>
        /// Copies the form's current layout into its helper and updates the grid's name cell. It
        /// throws KeyNotFoundException if the form's GUID is not in the dictionary.
        /// </summary>
        public void SaveDesk(SoftDeskForm form)
        {
            //Save Desk/Softdesk to collections of desks
            this.myAvailableDesks[form.GUID].Data = form.Save();
 
            foreach (DataGridViewRow DGVRow in ContextManager.DeskHandlerForm.dGV_AvailableDesks.Rows)
            {
                if ((string)DGVRow.Tag == form.GUID) DGVRow.Cells[0].Value = form.Text;
            }

            this.myDesksSaved = false;
        }

        /// <summary>
        /// Each chosen .desk file gets a new GUID, so importing one file twice yields two separate
        /// desks. The imported forms are not shown.
        /// </summary>
        public void ImportDesk()
        {
            //Open desks from specified file
            ContextManager.DeskHandlerForm.oFD.Filter = "Deskfiles (*.desk)|*.desk";
            ContextManager.DeskHandlerForm.oFD.FilterIndex = 1;
            ContextManager.DeskHandlerForm.oFD.Title = "import desk";
            ContextManager.DeskHandlerForm.oFD.DefaultExt = ".desk";

            if (ContextManager.DeskHandlerForm.oFD.ShowDialog() == DialogResult.OK)
            {
                string[] filenames = ContextManager.DeskHandlerForm.oFD.FileNames;
                for(int i=0; i < filenames.Length; i++)
                {
                    string FilePath = filenames[i];
                    string GUID = System.Guid.NewGuid().ToString();

                    // ReadBinaryFile returns null for a missing or empty file, and that null
                    // becomes the helper's Data.
                    DeskHandlerHelper newHelper = new DeskHandlerHelper(GUID, this.ReadBinaryFile(FilePath));
                    ArrayList Data = newHelper.Data;

                    newHelper.Form = new SoftDeskForm(GUID);
                    newHelper.Form.Restore(Data);
                    newHelper.Form.DesignmodeChanged += Desk_DesignmodeChanged;
                    newHelper.Form.TextChanged += Form_TextChanged;

                    myAvailableDesks.Add(GUID, newHelper);
                }
            }
            // Runs even when the dialog is cancelled.
            this.UpdateAvailableDesksTable();
            this.myDesksSaved = false;
        }

        /// <summary>
        /// Writes the helper's stored Data, so edits made since the last SaveDesk or SaveAllDesks
        /// are not included.
        /// </summary>
        public void ExportDesk()
        {
            //Export selected desk to file
            if (ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows.Count > 0)
            {
                ContextManager.DeskHandlerForm.sFD.Filter = "Deskfiles (*.desk)|*.desk";
                ContextManager.DeskHandlerForm.sFD.FilterIndex = 1;
                ContextManager.DeskHandlerForm.sFD.Title = "Export desk";
                ContextManager.DeskHandlerForm.sFD.DefaultExt = ".desk";

                if (ContextManager.DeskHandlerForm.sFD.ShowDialog() == DialogResult.OK)
                {
                    string selectedDesk = (string)ContextManager.DeskHandlerForm.dGV_AvailableDesks.SelectedRows[0].Tag;
                    this.SaveToBinaryFile(ContextManager.DeskHandlerForm.sFD.FileName, myAvailableDesks[selectedDesk].Data);
                }
            } 
        }

        /// <summary>
        /// A RowIndex of -1 means the header was clicked and is ignored.
        /// </summary>
        public void LoadDesk(DataGridViewCellMouseEventArgs e)
        {
            // Show the Desk in DockPanel

            if (e.RowIndex >= 0)
            {
                string selectedDesk = ((string)ContextManager.DeskHandlerForm.dGV_AvailableDesks.Rows[e.RowIndex].Tag);
                SoftDeskForm Form = this.myAvailableDesks[selectedDesk].Form;
                if (Form.IsReallyHidden)
                {
                    if (ContextManager.Mode == ESoftDeskMode.LumosPlugin)
                    {
                        if (Form.DockState == DockState.Hidden || Form.DockState == DockState.Unknown) Form.Show(Lumos.GUI.WindowManager.getInstance().MainFormWindow.DockPanel, DockState.Float);
                        else Form.Show(Lumos.GUI.WindowManager.getInstance().MainFormWindow.DockPanel, Form.DockState);
                    }
                    else
                    {
                        Form.Show();
                    }
                }
            } 
        }

        /// <summary>
        /// SoftDeskForm cancels its own closing and hides instead, so the desk stays in the
        /// dictionary.
        /// </summary>
        public void UnloadDesk(SoftDeskForm Form)
        {
            // Close Form without removing
            Form.Close();
        }

        /// <summary>
        /// Returns null for a missing or empty file. Unlike LoadAvailableDesks, deserialization
        /// exceptions are not caught here and reach the caller.
        /// </summary>
        public ArrayList ReadBinaryFile(string Path)
        {
            //Open desks from specified file
            BinaryFormatter myBinaryFormatter = new BinaryFormatter();
            myBinaryFormatter.Binder = new DeskFileBinder();

            if (File.Exists(Path))
            {
                using (FileStream myFileStream = new FileStream(Path, FileMode.Open))
                {
                    if (myFileStream.Length > 0)
                    {
                        return (ArrayList)myBinaryFormatter.Deserialize(myFileStream);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Overwrites the file at Path with the serialized list. No binder is needed, because
        /// writing does not resolve types.
        /// </summary>
        public void SaveToBinaryFile(string Path, ArrayList Data)
        {
            FileStream myFileStream = new FileStream(Path, FileMode.Create);
            BinaryFormatter myBinaryFormatter = new BinaryFormatter();
            myBinaryFormatter.Serialize(myFileStream, Data);
            myFileStream.Close();
        }
    }
}
