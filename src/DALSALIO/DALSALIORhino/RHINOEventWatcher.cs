/*
 * Mirrors changes made in the Rhino document into the structural model registry reached through
 * DocModel.Current. RegisterListeners hooks the Rhino handlers, and each of them only queues work
 * while mEventEnabled is set. Added, undeleted or re-tagged objects go into mNewObjectIDs. Deleted
 * or untagged objects are parsed into mDeletedModelObjects or mUnrealizedModelObjects. When a
 * command ends and when a file finishes opening, EventCaptureEnabled takes a snapshot of the
 * enable flag and clears it, then ProcessEvents parses the queued user strings into registry
 * entries, gives copies their own IDs, drops entries whose drawing object is gone and can ask for
 * a connectivity redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZenviNia.Structure.SAP;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Geometry.Intersect;

namespace ZenviNia.GGRhino
{
    /// <summary>
    /// This object monitors the rhinoceros document for changes such as the addition / deletetion of obejcts and document information
    /// </summary>
    public class RHINOEventWatcher
    {
      
        #region Members

        /// <summary>
        /// Static, so every watcher instance shares it; each handler overwrites it with the user
        /// string it has just read, so its value only describes the call in progress.
        /// </summary>
        private static string lastEditedObjectString = "";

        //Flag to enable event capture, necessary when the plugin processing the last command had changed the document
        internal bool mEventEnabled;
        //List of objects added by the recent command
        internal List<Guid> mNewObjectIDs = new List<Guid>();

        //List of New ModelObjects
        internal List<int> mNewStructLineIDs = new List<int>();
        /// <summary>
        /// ProcessEvents appends the ID of each area it registers; this class only adds to it.
        /// </summary>
        internal List<int> mNewSAPAreaIDs = new List<int>();
        /// <summary>
        /// Model objects whose drawing object was deleted; ProcessEvents removes them from the
        /// registry, passing true, but only if the drawing object is still missing and the same ID
        /// was not registered again in that pass.
        /// </summary>
        internal List<StructObj> mDeletedModelObjects = new List<StructObj>();
        /// <summary>
        /// Model objects whose drawing object lost its model user string through an attribute
        /// change; ProcessEvents removes them with the same checks as deletions but passes false.
        /// </summary>
        internal List<StructObj> mUnrealizedModelObjects = new List<StructObj>();

        //Determine if newly created elements need identification
        private bool mRequiresIdentification = true;

        //Event capture state taken over from the last check
        private bool mEventCaptureEnabled = true;

        /// <summary>
        /// Enables event capture
        /// </summary>
        /// <param name="aStatus">Flag for event monitoring</param>
        /// <returns>true when event capture is enabled</returns>
        internal bool EnableWatcher(bool aStatus)
        {
            // Passing true always turns capture on. Passing false still turns it on when the last
            // snapshot in mEventCaptureEnabled was on. Only when both are off does it return false
            // and leave mEventEnabled as it was.
            if (aStatus == true)
            {
                mEventEnabled = true;
                return true;
            }
            else if (mEventCaptureEnabled)
            {
                this.mEventEnabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Snapshots the live flag and then clears it, so attribute writes that ProcessEvents makes
        /// afterwards hit handlers that return early and are not queued again. Example: live flag
        /// true gives mEventCaptureEnabled true, mEventEnabled false, return true.
        /// </summary>
        internal bool EventCaptureEnabled()
        {
            this.mEventCaptureEnabled = this.mEventEnabled;
            this.mEventEnabled = false;
            return mEventCaptureEnabled;
        }
        #endregion Members


        /// <summary>
        /// Constructor
        /// </summary>
        public RHINOEventWatcher()
        {
        }

        #region Event Handlers for RIDL Rhino events

        /// <summary>
        /// Registers the functions to handle the Rhino Event changes
        /// </summary>
        internal void RegisterListeners()
        {
            // These are static Rhino events and nothing here unsubscribes, so every call to
            // RegisterListeners adds another subscription and each handler then runs once per
            // subscription.
            Rhino.RhinoDoc.NewDocument += new EventHandler<DocumentEventArgs>(OnNewDoc);
            Rhino.RhinoDoc.BeginOpenDocument += new EventHandler<DocumentOpenEventArgs>(OnBeginOpenDoc);
            Rhino.RhinoDoc.EndOpenDocument += new EventHandler<DocumentOpenEventArgs>(OnEndOpenDoc);
            Rhino.RhinoDoc.DocumentPropertiesChanged += new EventHandler<DocumentEventArgs>(OnDocumentPropertieChanged);
            Rhino.RhinoDoc.LayerTableEvent += new EventHandler<Rhino.DocObjects.Tables.LayerTableEventArgs>(OnLayerTableChanged);
            //Monitors for Adding / removing / tweaking RhinoObjects
            Rhino.RhinoDoc.AddRhinoObject += new EventHandler<RhinoObjectEventArgs>(OnAddRhinoObject);
            Rhino.RhinoDoc.ModifyObjectAttributes += new EventHandler<RhinoModifyObjectAttributesEventArgs>(OnObjectModified);
            Rhino.RhinoDoc.DeleteRhinoObject += new EventHandler<RhinoObjectEventArgs>(OnObjectDeleted);
            Rhino.RhinoDoc.UndeleteRhinoObject += new EventHandler<RhinoObjectEventArgs>(OnObjectUndeleted);
            // EndCommand drives the processing pass and BeginCommand resets the per-command
            // queues, so the two bracket every command.
            Rhino.Commands.Command.EndCommand += new EventHandler<Rhino.Commands.CommandEventArgs>(OnProcessesComplete);
            Rhino.Commands.Command.BeginCommand += new EventHandler<Rhino.Commands.CommandEventArgs>(OnPreCommand);
        }

        private void OnLayerTableChanged(object sender, Rhino.DocObjects.Tables.LayerTableEventArgs e)
        {
        }

        /// <summary>
        /// Disables the identification of newly created elements
        /// </summary>
        internal void DisableEventListeners()
        {
            // Only identification is switched off; objects are still queued. OnProcessesComplete
            // and OnEndOpenDoc set it back to true after their pass.
            mRequiresIdentification = false;
        }

        /// <summary>
        /// Creation of New Rhino Document, resets the model and the document options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewDoc(object sender, DocumentEventArgs e)
        {
            // List processing is held off while the design options and model are replaced and
            // switched back on once the reset is done.
            ssiUtilListApply.mProcessLists = false;
            StructureModel.DesignModel = new StructDocOptions(string.Empty);
            GGRhinoUtil.resetModel(true, false);
            ssiUtilListApply.mProcessLists = true;
            GGRhino.setScales();
        }

        private void OnDocumentPropertieChanged(object sender, DocumentEventArgs e)
        {
            GGRhino.setScales();
        }

        /// <summary>
        /// Opening of document beginning, resets the model and disables identification
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBeginOpenDoc(object sender, DocumentOpenEventArgs e)
        {
            // The model is cleared before Rhino reads the file, and identification is off, so the
            // objects loaded from the file are registered by the pass in OnEndOpenDoc without a
            // connectivity redraw.
            Rhino.Commands.Result r = GGRhinoUtil.resetModel(true, false);
            mRequiresIdentification = false;
            GGRhino.setScales();
        }

        /// <summary>
        /// Completion of opening document, the objects of the Rhino file are processed into the model, enable event capturing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnEndOpenDoc(object sender, DocumentOpenEventArgs e)
        {
            bool result = GGRhino.setScales();
            // Snapshot and disable before processing, so attribute writes made by ProcessEvents on
            // the loaded objects are not queued again.
            EventCaptureEnabled();
            // Registers whatever was queued while the file loaded. Nothing is queued if capture
            // was off during the load.
            ProcessEvents();
            // Identification is restored only after the pass, so loaded objects never trigger
            // RedrawConnected.
            mRequiresIdentification = true;
            StructureModel.DesignModel.bVisElemOrients = false;
            DocModel.Current.mModelPointsModelView.Enabled = false;
            // When mControl is null the node tolerance is not passed on.
            GGRhinoUtil.mControl?.setNodeTol(DocModel.Current.ModelRegistry.mdTol);
            // Capture is switched back on unconditionally, whatever the snapshot held.
            EnableWatcher(true);
        }

        /// <summary>
        /// Event handler for object being added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddRhinoObject(object sender, RhinoObjectEventArgs e)
        {
            // The handler checks the flag, and OnObjectAdded checks it again because it is also
            // reachable as an internal method.
            if (mEventEnabled)
            {
                OnObjectAdded(e.TheObject);
            }
        }

        /// <summary>
        /// Records an object added to the document
        /// </summary>
        /// <param name="o">The added object</param>
        internal bool OnObjectAdded(RhinoObject o)
        {
            // Returns true only when capture is on and the ID was recorded. The same ID may be
            // queued several times; ProcessEvents removes the duplicates.
            if (mEventEnabled)
            {
                try
                {
                    mNewObjectIDs.Add(o.Id);
                    return true;
                }
                catch (Exception)
                {
                }

            }
            return false;
        }

        /// <summary>
        /// Records the model object referenced by modified or deleted object attributes
        /// </summary>
        /// <param name="objAtts">Attributes of the object</param>
        /// <param name="New">true for an unrealized object, false for a deleted one</param>
        internal bool OnObjectModified(ObjectAttributes objAtts, bool New)
        {
            // Tries the string as a node (FrameSection.Parse), then as an element, then as an
            // area, and the first successful parse decides the branch. Where the registry holds an
            // entry with the parsed ID, that entry is queued instead of the parsed copy, so
            // ProcessEvents later checks the Guid the registry has bound.
            StructObj lastEditedObj = null;
            try
            {
                lastEditedObjectString = objAtts.GetUserString(StructureModel.mUserStringKey);
                if (!string.IsNullOrEmpty(lastEditedObjectString))
                {
                    lastEditedObj = FrameSection.Parse(DocModel.Current, lastEditedObjectString);
                    if (lastEditedObj != null)
                    {
                        // A parsed node with no registered counterpart is queued as parsed.
                        StructObj lastEditedObj_new = DocModel.Current.ModelRegistry.Nodes[lastEditedObj.ID];
                        if (lastEditedObj_new != null)
                            lastEditedObj = lastEditedObj_new;
                        // New routes the object to the unrealized queue (tag removed); otherwise
                        // it goes to the deleted queue.
                        if (New)
                            mUnrealizedModelObjects.Add((StructObj)lastEditedObj);
                        else
                            mDeletedModelObjects.Add((StructObj)lastEditedObj);
                        return true;
                    }
                    StructObj lastEditedElem = StructElem.Parse(lastEditedObjectString, DocModel.Current);
                    if (lastEditedElem != null)
                    {
                        // Swaps in the registered element when one exists, as for nodes.
                        StructObj lastEditedElem_new = DocModel.Current.ModelRegistry.Elements2[lastEditedElem.ID];
                        if (lastEditedElem_new != null)
                            lastEditedElem = lastEditedElem_new;
                        if (New)
                            mUnrealizedModelObjects.Add((StructObj)lastEditedElem);
                        else
                            mDeletedModelObjects.Add((StructObj)lastEditedElem);
                        // Only a registered element returns true here. Its linked IDs are added to
                        // mNewStructLineIDs so that ProcessEvents includes them in
                        // RedrawConnected. An element that parses but is not registered falls
                        // through to the area parse with the same string.
                        StructElem modelElem = DocModel.Current.ModelRegistry.Elements2[lastEditedElem.ID];
                        if (modelElem != null)
                        {
                            List<int> loadableIDs = modelElem.getLinkedIDs();
                            if (loadableIDs != null)
                                mNewStructLineIDs.AddRange(loadableIDs);
                            return true;
                        }
                    }
                    // An area goes to the deleted queue whatever New is.
                    StructObj foundLineObj = SAPArea.Parse(lastEditedObjectString, DocModel.Current, 1.0);
                    if (foundLineObj != null)
                    {
                        StructObj la = DocModel.Current.ModelRegistry.Areas[foundLineObj.ID];
                        if (la != null) foundLineObj = la;
                        mDeletedModelObjects.Add((StructObj)foundLineObj);
                    }
                }
            }
            catch (Exception x)
            {
                // Any exception from parsing or from a registry lookup ends the method, which then
                // reports false.
                x.Message.ToString();
            }
            return false;
        }

        /// <summary>
        /// End of Command, post processing, such as resetting events capture flag or new object lists
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProcessesComplete(object sender, Rhino.Commands.CommandEventArgs e)
        {
            // Order matters: snapshot and disable, process, then re-enable. Identification is
            // switched back on only after the pass, so a move or rotate suppresses it for exactly
            // one command's processing.
            EventCaptureEnabled();
            ProcessEvents();
            mEventEnabled = true;
            mRequiresIdentification = true;
        }

        private void OnPreCommand(object sender, Rhino.Commands.CommandEventArgs e)
        {
            // CommandEnglishName is compared case-insensitively; only rotate and move switch
            // identification off for the coming pass.
            string st = e.CommandEnglishName;
            if (string.Compare(st, "rotate", true) == 0)
            {
                mRequiresIdentification = false;
            }
            else if (string.Compare(st, "move", true) == 0)
            {
                mRequiresIdentification = false;
            }
            // Only the added-object and linked-element queues are reset here. Deleted and
            // unrealized objects queued between commands stay queued until the next ProcessEvents.
            mNewObjectIDs.Clear();
            mNewStructLineIDs.Clear();
        }

        /// <summary>
        /// Event handler for object being deleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnObjectDeleted(object sender, RhinoObjectEventArgs e)
        {
            if (mEventEnabled)
            {
                RhinoObject theObject = e.TheObject;
                // A deletion is queued only when the object carried a model user string; it goes
                // in as a deletion (New is false).
                lastEditedObjectString = theObject.Attributes.GetUserString(StructureModel.mUserStringKey);
                if (!string.IsNullOrEmpty(lastEditedObjectString))
                {
                    OnObjectModified(theObject.Attributes, false);
                }
            }
        }

        /// <summary>
        /// Sorts an attribute change into three cases. If the new string is empty and the old one
        /// is not, the tag was removed, so the old attributes are queued as unrealized. If the new
        /// string is set and the old one is empty or differs (ignoring case), the object is treated
        /// as added. If the strings match but the name changed, it is a rename, which can change
        /// the model ID.
        /// </summary>
        private void OnObjectModified(object sender, RhinoModifyObjectAttributesEventArgs e)
        {
            // Also stops attribute writes made during ProcessEvents, which runs with capture off,
            // from coming back in here.
            if (!this.mEventEnabled)
            {
                return;
            }
            ObjectAttributes newAttributes = e.NewAttributes;
            lastEditedObjectString = newAttributes.GetUserString(StructureModel.mUserStringKey);
            if (string.IsNullOrEmpty(lastEditedObjectString))
            {
                lastEditedObjectString = e.OldAttributes.GetUserString(StructureModel.mUserStringKey);
                if (!string.IsNullOrEmpty(lastEditedObjectString))
                {
                    OnObjectModified(e.OldAttributes, true);
                }
                return;
            }
            // The old and new strings are compared ignoring case, so a change in case alone counts
            // as no change.
            string s = e.OldAttributes.GetUserString(StructureModel.mUserStringKey);
            if (string.IsNullOrEmpty(s))
            {
                OnObjectAdded(e.RhinoObject);
            }
            else if (string.Compare(lastEditedObjectString, s, true) != 0)
            {
                OnObjectAdded(e.RhinoObject);
            }
            else if (string.Compare(newAttributes.Name, e.OldAttributes.Name, true) != 0)
            {
                // A string that parses as a node ends the method here whether or not the new name
                // was accepted, so the element parse is never tried for it.
                StructNode editedNode = FrameSection.Parse(DocModel.Current, lastEditedObjectString);
                if (editedNode != null)
                {
                    string namePrefix = editedNode.genNamePref();
                    int findnumber;
                    // The new name must be the generated prefix followed by an integer. For the
                    // prefix followed by 12, Substring yields 12 and the node takes ID 12.
                    // int.TryParse with its default style also accepts a leading sign or
                    // surrounding whitespace. Any other name leaves the ID unchanged.
                    if (newAttributes.Name.StartsWith(namePrefix) && int.TryParse(newAttributes.Name.Substring(namePrefix.Length), out findnumber))
                    {
                        // ID, generated name and object attributes are updated in memory first,
                        // and then the changed attributes are written back to the document.
                        editedNode.ID = findnumber;
                        editedNode.Name = editedNode.genName();
                        editedNode.setObjectAtts(newAttributes);
                        e.Document.Objects.ModifyAttributes(e.RhinoObject.Id, newAttributes, true);

                        // Queued so ProcessEvents registers the node again under its new ID.
                        OnObjectAdded(e.RhinoObject);
                    }
                    return;
                }

                // Elements follow the same rename rule as nodes.
                StructElem editedObj = StructElem.Parse(lastEditedObjectString, DocModel.Current);
                if (editedObj != null)
                {
                    string namePrefix = editedObj.genNamePref();
                    int findnumber;
                    if (newAttributes.Name.StartsWith(namePrefix) && int.TryParse(newAttributes.Name.Substring(namePrefix.Length), out findnumber))
                    {
                        editedObj.ID = findnumber;
                        editedObj.Name = editedObj.genName();
                        editedObj.setObjectAtts(newAttributes);
                        e.Document.Objects.ModifyAttributes(e.RhinoObject.Id, newAttributes, true);

                        OnObjectAdded(e.RhinoObject);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for object being un-deleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnObjectUndeleted(object sender, RhinoObjectEventArgs e)
        {
            if (mEventEnabled)
            {
                // An undeleted object is handled as newly added; its existing user string is
                // parsed again in ProcessEvents.
                this.OnObjectAdded(e.TheObject);
            }

        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// Identifies the objects that were modified during the command and updates the model appropriately
        /// </summary>
        internal bool ProcessEvents()
        {
            // If an exception is thrown, the remaining steps are skipped and whichever queues had
            // not yet been cleared keep their content for the next pass; true is returned either
            // way.
            try
            {
                List<StructNode> lNodes = new List<StructNode>();
                List<int> lShellIDs = new List<int>();
                List<int> lLineIDs = new List<int>();
                List<int> lNodeIDs = new List<int>();
                List<int> lAreaIDs = new List<int>();
                List<int> IDsRequiringInternalNodeIdentification = new List<int>();
                List<int> IDsRequiringLoadApplicationEventProcessing = new List<int>();
                List<String> lErroneousObjectNames = new List<String>();
                // Collects objects for the second pass: those whose model string is not a node and
                // those that carry only the SAP_GUID string.
                List<Guid> GUIDsDocumentReferences = new List<Guid>();

                // l is the same list as mNewObjectIDs, so sorting it sorts the queue and puts
                // duplicate Guids next to each other.
                List<Guid> l = mNewObjectIDs;
                l.Sort();
                int count = mNewObjectIDs.Count;
                // Walks backwards and removes an entry equal to the one before it; going backwards
                // keeps the lower indices valid after RemoveAt. Example: [A,A,B] compares B with A
                // (kept), then A with A (index 1 removed), giving [A,B]. An empty or one-item list
                // never enters the loop.
                while (--count > 0)
                {
                    if (mNewObjectIDs[count] != mNewObjectIDs[count - 1])
                        continue;
                    else
                        mNewObjectIDs.RemoveAt(count);
                }

                
                // Process Points
                count = mNewObjectIDs.Count;
                // First pass: register nodes and pick out the other tagged objects.
                for (int i = 0; i < count; i++)
                {
                    Guid MyPointGuid = mNewObjectIDs[i];

                    // An object queued and then removed within the same command is no longer found
                    // and is skipped.
                    RhinoObject objectRhino = Rhino.RhinoDoc.ActiveDoc.Objects.Find(MyPointGuid);
                    if (objectRhino != null)
                    {
                        ObjectAttributes objAttribs = objectRhino.Attributes;
                        if (objAttribs != null)
                        {
                            string userString = objAttribs.GetUserString(StructureModel.mUserStringKey);
                            if (!string.IsNullOrEmpty(userString))
                            {
                                FrameSection parsedVal = FrameSection.Parse(DocModel.Current, userString);
                                if (parsedVal != null)
                                {
                                    // A registered node with the same ID but bound to another Guid
                                    // that is still in the document means this object is a copy
                                    // and needs an ID of its own.
                                    FrameSection nextGeneration = DocModel.Current.ModelRegistry.Nodes[parsedVal.ID];
                                    if (nextGeneration != null && nextGeneration.Guid != MyPointGuid)
                                    {
                                        RhinoObject oldContainer = Rhino.RhinoDoc.ActiveDoc.Objects.Find(nextGeneration.Guid);
                                        if (oldContainer != null)
                                        {
                                            bool change = false;
                                            // Compares against the name generated for the old ID,
                                            // before the ID changes, so only names that follow the
                                            // generated pattern are renamed.
                                            if (objAttribs.Name == parsedVal.genName())
                                            {
                                                //Change the origin to the new
                                                change = true;
                                            }
                                            // Takes the next free ID. Example: copying node 5 when
                                            // Last is 20 gives ID 21, and the name is regenerated
                                            // only if it was the generated name for 5.
                                            parsedVal.ID = DocModel.Current.ModelRegistry.Nodes.Last + 1;
                                            if (change)
                                                objAttribs.Name = parsedVal.genName();
                                        }
                                    }

                                    // For point objects the model coordinate comes from the point
                                    // location mapped through GGRhino.mXformFromCAD. Other object
                                    // types keep the coordinate parsed from the string.
                                    if (objectRhino.ObjectType == ObjectType.Point)
                                    { 
                                        PointObject objNode = (Rhino.RhinoDoc.ActiveDoc.Objects.Find(objectRhino.Id) as PointObject);
                                        Rhino.Geometry.Point3d pCoords = objNode.PointGeometry.Location;
                                        pCoords.Transform(GGRhino.mXformFromCAD);

                                        parsedVal.mModelPt = pCoords;
                                    }
                                    
                                    // Binds the node to the object it was read from, so later
                                    // lookups and the deletion checks find this object.
                                    parsedVal.Guid = objectRhino.Id;

                                    lNodes.Add((StructNode)parsedVal);
                                    DocModel.Current.ModelRegistry.UpdateNode(parsedVal);
                                    // Recorded so that the deletion pass below does not remove a
                                    // node that was registered again in this pass.
                                    lNodeIDs.Add(parsedVal.ID);

                                    // What if the name follow the patter of the old element name but the assigned id does not correspond to the object ....
                                    // Update the name to match the model obje id
                                    if (objAttribs.Name != parsedVal.genName())
                                        parsedVal.Name = objAttribs.Name;

                                    // Writes the updated node text, with its possibly new ID, back
                                    // into the user string. Capture is off during the pass, so
                                    // this write is not queued again.
                                    objAttribs.SetUserString(StructureModel.mUserStringKey, parsedVal.ToString());
                                    Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(objectRhino.Id, objAttribs, true);
                                }
                                else
                                    GUIDsDocumentReferences.Add(MyPointGuid);
                            }
                            else
                            {
                                // Objects with no model string but with a SAP_GUID string are
                                // still handled in the second pass.
                                string v = objAttribs.GetUserString(GGConstants.SAP_GUID);
                                if (!string.IsNullOrEmpty(v))
                                   GUIDsDocumentReferences.Add(MyPointGuid);
                            }
                        }
                    }
                }

                // Second pass: each object is tried as an element, an area, a line and a plane in
                // that order, and the first parse that succeeds ends the work for that object.
                count = GUIDsDocumentReferences.Count;
                for(int i =0; i<count;i++)
                {
                    Guid nextGUID = GUIDsDocumentReferences[i];
                    RhinoObject referencedObj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(nextGUID);
                    // Every Guid in this list was found in the document during the first pass.
                    ObjectAttributes objAttribs = referencedObj.Attributes;
                    String strObjModelRef = objAttribs.GetUserString(StructureModel.mUserStringKey);

                    if (!string.IsNullOrEmpty(strObjModelRef))
                    {
                        // MODELED DOMAIN CHECK
                        StructElem CoordModeledElem = StructElem.Parse(strObjModelRef, DocModel.Current);

                        // An element that does not match the registry exactly ends up
                        // re-registered through addElement below.
                        if (CoordModeledElem != null)
                        {
                            // The registered element with the parsed ID, used both to spot copies
                            // and to carry mUuid3d across.
                            StructElem CoordTripletContainer = DocModel.Current.ModelRegistry.Elements2[CoordModeledElem.ID];
                            if (CoordTripletContainer != null)
                            {
                                // The text matches the model entry exactly and no other live
                                // object holds it, so only the drawing object GUID is rebound and
                                // the rest of the update is skipped. A copy goes on to get an ID
                                // of its own below.
                                if (string.Compare(CoordModeledElem.ToString(), CoordTripletContainer.ToString(), true) == 0 && (CoordTripletContainer.Guid == nextGUID || Rhino.RhinoDoc.ActiveDoc.Objects.Find(CoordTripletContainer.Guid) == null))
                                {
                                    // Recorded so the deletion pass keeps this element.
                                    lLineIDs.Add(CoordModeledElem.ID);
                                    CoordTripletContainer.Guid = referencedObj.Id;
                                    continue;
                                }
                                // When the registered element is bound to another object that
                                // still exists, this object is a copy and takes ID Last + 1,
                                // renamed only if it carried the generated name. If that other
                                // object is gone, the ID is kept and this object takes over the
                                // entry.
                                if (CoordTripletContainer.Guid != nextGUID)
                                {
                                    //Modeled domain Global and Reference ID don't match
                                    RhinoObject oldElem = Rhino.RhinoDoc.ActiveDoc.Objects.Find(CoordTripletContainer.Guid);
                                    if (oldElem != null)
                                    {
                                        bool change = false;
                                        if (objAttribs.Name == CoordModeledElem.genName())
                                        {
                                            change = true;
                                        }
                                        CoordModeledElem.ID = DocModel.Current.ModelRegistry.Elements2.Last + 1;

                                        if (change)
                                            objAttribs.Name = CoordModeledElem.genName();
                                    }
                                }
                                // Inherits the registered element's mUuid3d; a SAP_3DGUID string
                                // on the object replaces it next.
                                CoordModeledElem.mUuid3d = CoordTripletContainer.mUuid3d;
                            }
                            String UuidStr = objAttribs.GetUserString(GGConstants.SAP_3DGUID);
                            if (!string.IsNullOrEmpty(UuidStr))
                            {
                                // A malformed Guid string makes the Guid constructor throw, which
                                // ends the whole pass through the outer catch.
                                CoordModeledElem.mUuid3d = new System.Guid(UuidStr);
                            }
                            CoordModeledElem.Guid = referencedObj.Id;
                            DocModel.Current.ModelRegistry.addElement(CoordModeledElem);

                            // Listed both to protect the element from the deletion pass and so
                            // that RedrawConnected includes it.
                            lLineIDs.Add(CoordModeledElem.ID);
                            mNewStructLineIDs.Add(CoordModeledElem.ID);
                            continue;
                        }
                        // SHELL CHECK 
                        SAPArea nextArea = SAPArea.Parse(strObjModelRef, DocModel.Current, 1.0);
                        // Areas follow the element rules: a live owner of the same ID makes this
                        // object a copy with a new ID, mUuid3d is inherited and then replaced by
                        // SAP_3DGUID, and the area is registered and recorded.
                        if (nextArea != null)
                        {
                            SAPArea nextGeneration = DocModel.Current.ModelRegistry.Areas[nextArea.ID];
                            if (nextGeneration != null)
                            {
                                if (nextGeneration.Guid != nextGUID)
                                {
                                    RhinoObject oldContainer = Rhino.RhinoDoc.ActiveDoc.Objects.Find(nextGeneration.Guid);
                                    if (oldContainer != null)
                                    {
                                        // The parse hands back the registered area, so a copy
                                        // becomes an area of its own.
                                        nextArea = new SAPArea(nextArea.ID, nextArea.mPropID, (int[])nextArea.mNodes.Clone());
                                        bool change = false;
                                        if (objAttribs.Name == nextArea.genName())
                                        {
                                            change = true;
                                        }
                                        nextArea.ID = DocModel.Current.ModelRegistry.Areas.Last + 1;

                                        if (change)
                                            objAttribs.Name = nextArea.genName();
                                    }
                                }
                                // Runs for any registered area with this ID, whether or not this
                                // object turned out to be a copy.
                                nextArea.mUuid3d = nextGeneration.mUuid3d;
                            }
                            String UuidStr = objAttribs.GetUserString(GGConstants.SAP_3DGUID);
                            if (!string.IsNullOrEmpty(UuidStr))
                            {
                                nextArea.mUuid3d = new System.Guid(UuidStr);
                            }

                            nextArea.Guid = referencedObj.Id;
                            DocModel.Current.ModelRegistry.Areas.Add(nextArea);
                            lShellIDs.Add(nextArea.ID);
                            mNewSAPAreaIDs.Add(nextArea.ID);
                            continue;
                        }

                        // STRUCT LINE CHECK    
                        StructLine nextLine = StructLine.Parse(strObjModelRef);
                        // A line whose ID is already bound to another live object is not copied.
                        // Instead, both model strings on this object are cleared, so it becomes
                        // plain geometry.
                        if (nextLine != null)
                        {
                            StructLine checkObj = DocModel.Current.ModelRegistry.Lines[nextLine.ID];
                            if ((checkObj != null) && (checkObj.Guid != nextGUID))
                            {
                                // 0ld modeled object
                                RhinoObject checkRhinoObj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(checkObj.Guid);
                                if (checkRhinoObj != null)
                                {
                                    //ANOTHER MEMBER REFERENCES THIS ELEMENT ! 
                                    objAttribs.SetUserString(GGConstants.SAP_GUID, "");
                                    objAttribs.SetUserString(StructureModel.mUserStringKey, "");

                                    objAttribs.LayerIndex = objAttribs.LayerIndex;
                                    // Capture is off, so writing the cleared attributes does not
                                    // queue the object again.
                                    Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(referencedObj.Id, objAttribs, true);
                                    continue;
                                }
                            }

                            // Otherwise the line is bound to this object and added to the
                            // registry.
                            nextLine.Guid = referencedObj.Id;
                            DocModel.Current.ModelRegistry.Lines.Add(nextLine);
                            continue;
                        }

                        // STRUCT AREA CHECK
                        StructArea nextRigidLink = StructArea.Parse(strObjModelRef, DocModel.Current);
                        // Planes use the same rule as lines: a clash with a live owner clears this
                        // object's tags, and otherwise the plane is registered.
                        if (nextRigidLink != null)
                        {
                            StructArea checkObj = DocModel.Current.ModelRegistry.Planes[nextRigidLink.ID];
                            if ((checkObj != null) && (checkObj.Guid != nextGUID))
                            {
                                RhinoObject checkRhinoObj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(checkObj.Guid);
                                if (checkRhinoObj != null)
                                {
                                    //ANOTHER MEMBER REFERENCES THIS OBJECT, SO RESET THAT INFOTEXT !!! 
                                    objAttribs.SetUserString(GGConstants.SAP_GUID, "");
                                    objAttribs.SetUserString(StructureModel.mUserStringKey, "");
                                    objAttribs.LayerIndex = objAttribs.LayerIndex;
                                    Rhino.RhinoDoc.ActiveDoc.Objects.ModifyAttributes(referencedObj.Id, objAttribs, true);
                                    continue;
                                }
                            }

                            nextRigidLink.Guid = referencedObj.Id;
                            DocModel.Current.ModelRegistry.Planes.Add(nextRigidLink);
                            continue;
                        }
                    }
                    else
                    {
                        // Objects with only the SAP_GUID string link model elements to this
                        // object: the parsed element and each of its linked IDs get this object's
                        // Id as their mUuid3d.
                        String strAppRef = objAttribs.GetUserString(GGConstants.SAP_GUID);
                        if (!string.IsNullOrEmpty(strAppRef))
                        {
                            StructElem CoordModeledElem = StructElem.Parse(strAppRef, DocModel.Current);
                            if (CoordModeledElem != null)
                            {
                                StructElem CoordTripletContainer = DocModel.Current.ModelRegistry.Elements2[CoordModeledElem.ID];
                                CoordModeledElem.mUuid3d = referencedObj.Id;

                                // An element that is not registered is added with mUuid3d set. An
                                // element that is already registered only has its mUuid3d updated.
                                List<int> IDSrequiringLoadReprocessing = CoordModeledElem.getLinkedIDs();
                                if (CoordTripletContainer == null)
                                    DocModel.Current.ModelRegistry.addElement(CoordModeledElem);
                                else
                                    CoordTripletContainer.mUuid3d = referencedObj.Id;

                                if (IDSrequiringLoadReprocessing != null)
                                {
                                    // A linked ID with no registered element gets a placeholder
                                    // from createDummy so the link can be recorded. Example: links
                                    // [7,9] with only 7 registered adds a placeholder for 9, and
                                    // both point mUuid3d at this object.
                                    foreach (int id in IDSrequiringLoadReprocessing)
                                    {
                                        CoordTripletContainer = DocModel.Current.ModelRegistry.Elements2[id];
                                        if (CoordTripletContainer == null)
                                        {
                                            CoordTripletContainer = StructElem.createDummy(id);

                                            DocModel.Current.ModelRegistry.addElement(CoordTripletContainer);
                                        }

                                        CoordTripletContainer.mUuid3d = referencedObj.Id;
                                    }
                                }
                            }
                        }
                    }
                }
                // Both passes are done, so the added-object queue is emptied for the next command.
                mNewObjectIDs.Clear();
                lErroneousObjectNames.ForEach(ggBasic.printMessage);

                // Remove deleted objects that are no longer in the document
                count = mDeletedModelObjects.Count;
                // Deleted objects are removed only if their drawing object is still missing, so an
                // undo or undelete in the meantime keeps them, and only if the same ID was not
                // registered again in this pass.
                for (int i = 0; i < count; i++)
                {
                    StructObj deletedObj = mDeletedModelObjects[i];
                    RhinoObject deletedRhinoObj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(deletedObj.Guid);
                    if (deletedRhinoObj == null)
                    {
                        if (deletedObj is StructNode && !lNodeIDs.Contains(deletedObj.ID))
                            DocModel.Current.ModelRegistry.Nodes.Remove(deletedObj.ID, true);
                        // Areas are tested before the general element branch, so an area never
                        // reaches RemoveFrame in this loop.
                        if (deletedObj is SAPArea)
                        {
                            if (!lShellIDs.Contains(deletedObj.ID))
                                DocModel.Current.ModelRegistry.Areas.Remove(deletedObj.ID, true);
                        }
                        else if (deletedObj is StructElem && !lLineIDs.Contains(deletedObj.ID))
                            DocModel.Current.ModelRegistry.RemoveFrame((StructElem)deletedObj, true);
                    }
                }

                // Remove unrealized objects that are no longer in the document
                count = mUnrealizedModelObjects.Count;
                // Unrealized objects use the same checks as deletions but pass false when
                // removing.
                for (int i = 0; i < count; i++)
                {
                    StructObj unrealizedObj = mUnrealizedModelObjects[i];
                    RhinoObject unrealizedRhinoObj = Rhino.RhinoDoc.ActiveDoc.Objects.Find(unrealizedObj.Guid);
                    if (unrealizedRhinoObj == null)
                    {
                        if (unrealizedObj is StructNode && !lNodeIDs.Contains(unrealizedObj.ID))
                            DocModel.Current.ModelRegistry.Nodes.Remove(unrealizedObj.ID, false);
                        if (unrealizedObj is StructElem)
                        {
                            if (unrealizedObj is SAPArea)
                            {
                                if (!lShellIDs.Contains(unrealizedObj.ID))
                                    DocModel.Current.ModelRegistry.Areas.Remove(unrealizedObj.ID, false);
                            }
                            else if (!lLineIDs.Contains(unrealizedObj.ID))
                                DocModel.Current.ModelRegistry.RemoveFrame((StructElem)unrealizedObj, false);
                        }
                    }
                }

                // Both removal queues are emptied after every pass, whether or not each entry was
                // removed.
                mUnrealizedModelObjects.Clear();
                mDeletedModelObjects.Clear();

                // Identification is skipped after move or rotate and while a file is opening.
                if (mRequiresIdentification)
                {
                    // Runs only when a node was registered or element IDs were queued; areas on
                    // their own do not trigger it.
                    if ((lNodes.Count > 0) || (mNewStructLineIDs.Count > 0))
                    {
                        DocModel.Current.RedrawConnected(lNodes, mNewStructLineIDs, lShellIDs, lAreaIDs, IDsRequiringInternalNodeIdentification, IDsRequiringLoadApplicationEventProcessing, new List<int>());
                    }
                }
                // Emptied whether or not identification ran, so linked IDs do not carry over to
                // the next command.
                mNewStructLineIDs.Clear();

                // Runs on every pass, whatever was processed.
                new ssiUtilListApply().ListApplicationRest();
                // The cached elements of the model-points view are cleared only when lines or
                // nodes changed and the view is enabled.
                if ((lLineIDs.Count > 0) || (lNodeIDs.Count > 0))
                {
                    if (DocModel.Current.mModelPointsModelView.Enabled)
                    {
                        DocModel.Current.mModelPointsModelView.mElems.Clear();
                    }
                }

                // The active document is redrawn after every pass that completes without an
                // exception.
                Rhino.RhinoDoc.ActiveDoc.Views.Redraw();
            }
            catch (Exception)
            {
                return true;
            }

            return true;
        }


    }

    #endregion Utility Functions

}
