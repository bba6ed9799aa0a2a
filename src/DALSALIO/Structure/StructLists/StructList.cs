/*
 * Keeps named lists of model ids for nodes, elements, areas or load cases as a text definition
 * (mDef). That text is tokenized, expanded into mExpanded and then built into a ListRecursive tree
 * that answers whether an id or a set of points is included, excluded or not found. expand
 * resolves ranges, and references to other lists through a ListLibrary. getIDs returns the ids
 * directly when the expanded text is all numbers; otherwise prepareSearch builds the tree and each
 * registry entry is tested against it. Groups are written to the ETABSv1 model by defineGroup
 * followed by assignGroup or AddToModel, and to the exchange model by addGroup. expand runs once,
 * until mIsExpanded is cleared, and Searched caches results per index for a single list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLists
{
  public class StructList : StructObj, IStructList
  {
    #region members
    /// <summary>
    /// Text built from mDef by expand and cached while mIsExpanded is true. tokenize splits it
    /// again for every numeric check and search.
    /// </summary>
    internal string mExpanded;

    /// <summary>
    /// Source definition. The id-list constructor builds it by joining the ids with the 8305
    /// string.
    /// </summary>
    internal string mDef;

    /// <summary>
    /// Kind of object the ids name; it selects the registry table used in every lookup below.
    /// </summary>
    internal StructListType mListType;

    /// <summary>
    /// Ids passed to the id-list constructor; assignGroup reads these and not the definition.
    /// </summary>
    internal List<int> mIDs = new List<int>();

    /// <summary>
    /// Options passed, in this order, to SetGroup by defineGroup.
    /// </summary>
    internal SAPListOptions mListOptions = new SAPListOptions();

    /// <summary>
    /// expand sets this to true before it expands any tokens. A list that refers back to itself
    /// during expansion therefore gets the text built so far instead of recursing without end.
    /// </summary>
    internal bool mIsExpanded;

    /// <summary>
    /// Search tree from buildSearch. search, searchGeometry, searchID and containsElem dereference
    /// it, so buildSearch or prepareSearch must run before them.
    /// </summary>
    internal StructList.ListRecursive mRecursive;

    /// <summary>
    /// Set by prepareSearch; when true, containsElem answers false for non-numeric element lists.
    /// </summary>
    internal bool mIsGeometric;

    /// <summary>
    /// Set by prepareSearch; when true, containsElem matches elements by id alone.
    /// </summary>
    internal bool mIsNumeric;

    /// <summary>
    /// The node, frame and area ids of a group, sent to the analysis model by AddToModel.
    /// </summary>
    internal List<int> mPointIds = new List<int>(), mFrameIds = new List<int>(), mAreaIds = new List<int>();
    #endregion

    #region properties
    public StructListType Type
    {
      get
      {
        return this.mListType;
      }
      set
      {
        this.mListType = value;
      }
    }

    public string Def
    {
      get
      {
        return this.mDef;
      }
    }

    /// <summary>
    /// The model holding the list, else the current one (lists made on the fly are stored nowhere).
    /// </summary>
    StructureModel Model => this.ProjectContext ?? DocModel.Current;
    #endregion

    /// <summary>
    /// ids[0] is read unconditionally, so an empty list throws. Example: ids {3, 7, 9} gives the
    /// definition 3, then the 8305 string, 7, the 8305 string, 9.
    /// </summary>
    internal StructList(int id, string name, StructListType type, List<int> ids)
            : base(id, name)
    {
      this.mIDs.AddRange(ids);
      this.mListType = type;
      string str = ids[0].ToString();
      for (int index = 1; index < ids.Count; ++index)
        str = str + StringTable.Get(8305) + ids[index];
      this.mDef = str;
      this.mIsExpanded = false;
    }

    public StructList()
    {
    }

    /// <summary>
    /// Copies only the base fields and the definition. Type, ids, options and expansion state keep
    /// their defaults, so the copy is expanded again on first use.
    /// </summary>
    public StructList(StructList list)
      : base((StructObj)list)
    {
      this.mDef = list.mDef;
    }

    internal StructList(int id, string name, StructListType type, string def)
      : base(id, name)
    {
      this.mListType = type;
      this.mDef = def;
      this.mExpanded = "";
      this.mIsExpanded = false;
    }

    /// <summary>
    /// A group of the given nodes, frames and areas (as read from the analysis model).
    /// </summary>
    internal StructList(int id, string name, List<int> nodes, List<int> frames, List<int> areas)
      : this(id, name, StructListType.MEMBER, "")
    {
      // The definition stays empty, so only these three id lists carry the group's contents into
      // AddToModel, addGroup and GetObjects.
      this.mPointIds.AddRange(nodes);
      this.mFrameIds.AddRange(frames);
      this.mAreaIds.AddRange(areas);
    }

    /// <summary>
    /// Returns null when getFields gives null or the keyword does not match.
    /// </summary>
    internal static StructList Parse(string str)
    {
      return StructList.fromFields(StructObj.getFields(str));
    }

    internal static StructList fromFields(string[] fields)
    {
      if (fields != null)
      {
        // The keyword in field 0 is compared case-insensitively. Fields 1 to 3 hold the id, the
        // name and a type name; Enum.Parse throws on a type name that is not known.
        string keyWord = TextTools.getKeyWord(fields[0]);
        if (string.Compare(keyWord, StringTable.Get(12661), true) == 0)
        {
          StructListType structListType = (StructListType)Enum.Parse(typeof(StructListType), fields[3]);
          // A record whose last field index is 3 has no definition field and gets an empty
          // definition.
          if (fields.GetUpperBound(0) < 4)
            return new StructList(int.Parse(fields[1]), fields[2], structListType, "");
          return new StructList(int.Parse(fields[1]), fields[2], structListType, fields[4]);
        }
      }
      return null;
    }

    public override string ToString()
    {
      // Writes the keyword, id, name, type and definition, separated by the 8327 string, in the
      // field order that fromFields reads.
      return string.Concat(new object[8]
      {
        StringTable.Get(12656),
        this.ID,
        StringTable.Get(8327),
        this.Name,
        StringTable.Get(8327),
        this.mListType.ToString(),
        StringTable.Get(8327),
        this.mDef
      });
    }

    internal bool defineGroup(ETABSv1.cSapModel sapModel)
    {
      string empty = this.Name;
      // -1 is the colour value passed to SetGroup when no colour is set; otherwise the colour is
      // converted with ToRGB.
      int OverwriteFrameSimple = -1;
      if (!this.mColor.IsEmpty)
        OverwriteFrameSimple = ggBasic.ToRGB(this.mColor);
      // The selection is cleared before the group is defined.
      sapModel.SelectObj.ClearSelection();
      // Any non-zero return from SetGroup counts as failure: a message naming the group is printed
      // and nothing is assigned.
      if (sapModel.GroupDef.SetGroup(empty, OverwriteFrameSimple, this.mListOptions.mSelect, this.mListOptions.mCut, this.mListOptions.mSteelDes, this.mListOptions.mConcrDes, this.mListOptions.mAlumDes, this.mListOptions.mColdFormDes, this.mListOptions.mNLActive, this.mListOptions.mBridgeActive, this.mListOptions.mAutoSeis, this.mListOptions.mAutoWind, this.mListOptions.mMassWeight) != 0)
      {
        ggBasic.printMessage(StringTable.Get(12666) + empty);
        return false;
      }
      this.Name = empty;
      return true;
    }

    internal bool assignGroup(ETABSv1.cSapModel sapModel)
    {
      if (this.mListType == StructListType.NODE)
      {
        // Node ids with no registry entry are skipped. A failed assignment prints a message and
        // the loop goes on with the other nodes.
        foreach (int id in this.mIDs)
        {
          StructObj structObj = (StructObj)this.Model.ModelRegistry.Nodes[id];
          if (structObj != null && sapModel.PointObj.SetGroupAssign(structObj.Name, this.Name, false, StructObj.DefaultItemType) != 0)
            ggBasic.printMessage(StringTable.Get(8925) + this.Name + StringTable.Get(8305) + structObj.Name);
        }
      }
      if (this.mListType == StructListType.ELEMENT)
      {
        for (int index = 0; index < this.mIDs.Count; ++index)
        {
          // Entries that are not SAPFrame are skipped without a message.
          var sapElem = this.Model.ModelRegistry.Elements2[this.mIDs[index]] as ZenviNia.Structure.SAP.SAPFrame;
          if (sapElem != null) sapElem.AssignToGroup(sapModel, this.Name);
        }
      }
      // Node and element lists stop here; every path of this method returns true.
      if (this.mListType != StructListType.AREA)
        return true;
      for (int index = 0; index < this.mIDs.Count; ++index)
      {
        ZenviNia.Structure.SAP.SAPArea sapArea = this.Model.ModelRegistry.Areas[this.mIDs[index]];
        if (sapArea != null) sapArea.AssignToGroup(sapModel, this.Name);
      }
      return true;
    }

    /// <summary>
    /// Puts the ids the definition selects in the node, frame or area ids by the list type; a case
    /// list fills none of them.
    /// </summary>
    internal bool parse()
    {
      // Node lists fill mPointIds, area lists fill mAreaIds and case lists fill none. Every other
      // type, such as ELEMENT, fills mFrameIds.
      List<int> ids = this.mListType == StructListType.NODE ? this.mPointIds : this.mListType == StructListType.AREA ? this.mAreaIds : this.mListType == StructListType.CASE ? null : this.mFrameIds;
      if (ids == null)
        return false;
      // The target list is cleared first, so calling parse again does not add duplicates.
      ids.Clear();
      // getIDs may expand the definition and build the search tree as it runs.
      ids.AddRange(this.getIDs(this.Model.ModelRegistry.Lists));
      return true;
    }

    /// <summary>
    /// Defines the group in the analysis model and assigns its nodes, frames and areas to it;
    /// objects missing from the model are skipped.
    /// </summary>
    internal bool AddToModel(ETABSv1.cSapModel sapModel)
    {
      // If the group cannot be defined, nothing is assigned and the method returns false.
      if (!this.defineGroup(sapModel))
        return false;
      ModelData d = this.Model.ModelRegistry;
      // The node is looked up again for each use. A failed assignment prints a message and the
      // remaining ids are still processed.
      foreach (int id in this.mPointIds)
        if (d.Nodes[id] != null && sapModel.PointObj.SetGroupAssign(d.Nodes[id].Name, this.Name, false, StructObj.DefaultItemType) != 0)
          ggBasic.printMessage(StringTable.Get(8925) + this.Name + StringTable.Get(8305) + d.Nodes[id].Name);
      foreach (int id in this.mFrameIds)
        (d.Elements2[id] as ZenviNia.Structure.SAP.SAPFrame)?.AssignToGroup(sapModel, this.Name);
      foreach (int id in this.mAreaIds)
        d.Areas[id]?.AssignToGroup(sapModel, this.Name);
      return true;
    }

    /// <summary>
    /// Adds the group to the exchange model as a group of the structural members of its frames
    /// and areas (those made for it).
    /// </summary>
    internal void addGroup(ZenviNia.Ifc.IfcStructuralAnalysisModel analysis)
    {
      ModelData d = this.Model.ModelRegistry;
      ZenviNia.Ifc.IfcGroup group = new ZenviNia.Ifc.IfcGroup(analysis.Database, this.Name);
      // The group is related to the analysis model even when none of its frames or areas have a
      // structural member yet.
      analysis.AddRelated(group);
      // Frames that are not SAPFrame, or whose structural member has not been made, are left out.
      foreach (int id in this.mFrameIds)
        if (d.Elements2[id] is ZenviNia.Structure.SAP.SAPFrame f && f.mIfcStructuralMember != null)
          group.AddRelated(f.mIfcStructuralMember);
      foreach (int id in this.mAreaIds)
        if (d.Areas[id]?.mIfcStructuralMember != null)
          group.AddRelated(d.Areas[id].mIfcStructuralMember);
    }

    /// <summary>
    /// Adds the group's nodes, frames and areas found in the model to the three lists.
    /// </summary>
    internal void GetObjects(List<StructNode> nodes, List<ZenviNia.Structure.SAP.SAPFrame> frames, List<ZenviNia.Structure.Elements.IStructFiniteElement> areas)
    {
      ModelData d = this.Model.ModelRegistry;
      // The caller's lists are appended to and never cleared. Ids with no entry in the registry
      // are skipped.
      foreach (int id in this.mPointIds)
        if (d.Nodes[id] != null) nodes.Add(d.Nodes[id]);
      foreach (int id in this.mFrameIds)
        if (d.Elements2[id] is ZenviNia.Structure.SAP.SAPFrame f) frames.Add(f);
      foreach (int id in this.mAreaIds)
        if (d.Areas[id] != null) areas.Add(d.Areas[id]);
    }

    internal bool isExpanded()
    {
      return this.mIsExpanded;
    }

    internal bool isType(StructListType type)
    {
      return type == this.mListType;
    }

    internal bool isNumeric(StructList.ListLibrary library)
    {
      // Expands first, since the answer depends on mExpanded.
      if (!this.mIsExpanded)
        this.expand(library);
      // True only when every token parses as an int. When tokenize returns no tokens, the result
      // is also true.
      string[] strArray = StructList.tokenize(this.mExpanded);
      for (int index1 = 0; index1 <= strArray.GetUpperBound(0); ++index1)
      {
        int result;
        if (!int.TryParse(strArray[index1], out result))
          return false;
      }
      return true;
    }

    internal List<StructObj> getObjects()
    {
      // Ids come from getIDs, which may expand the list and search the registry.
      List<int> ids = this.getIDs(this.Model.ModelRegistry.Lists);
      List<StructObj> structObjList = new List<StructObj>();
      // AREA lists and any other type not listed below give an empty result.
      switch (this.mListType)
      {
        case StructListType.NODE:
          foreach (int index in ids)
          {
            if (this.Model.ModelRegistry.Nodes[index] != null)
              structObjList.Add((StructObj)this.Model.ModelRegistry.Nodes[index]);
          }
          break;
        case StructListType.ELEMENT:
          foreach (int index in ids)
          {
            if (this.Model.ModelRegistry.Elements2[index] != null)
              structObjList.Add((StructObj)this.Model.ModelRegistry.Elements2[index]);
          }
          break;
        case StructListType.CASE:
          foreach (int index in ids)
          {
            if (this.Model.ModelRegistry.LoadPatterns[index] != null)
              structObjList.Add((StructObj)this.Model.ModelRegistry.LoadPatterns[index]);
          }
          break;
      }
      return structObjList;
    }

    internal List<int> getIDs(StructList.ListLibrary library)
    {
      // Expands first, since the whole method works on mExpanded.
      if (!this.mIsExpanded)
        this.expand(library);
      List<int> intList = new List<int>();
      string[] strArray = StructList.tokenize(this.mExpanded);
      // Fast path: when every token is a number or a nesting marker, the numbers are returned in
      // order. For example, tokens 1, 2, open marker, 5, close marker give [1, 2, 5].
      bool flag = true;
      for (int index1 = 0; index1 <= strArray.GetUpperBound(0); ++index1)
      {
        int result;
        if (!int.TryParse(strArray[index1], out result))
        {
          // The two nesting markers are the tokens tokenize makes for parentheses. They are
          // skipped so that a list made only of nested numeric lists stays on the fast path.
          if (string.Compare(strArray[index1], StringTable.Get(12702)) == 0 || string.Compare(strArray[index1], StringTable.Get(12700)) == 0)
            continue;
          // One non-numeric token drops the numbers already collected; the search below then
          // builds the result again.
          intList.Clear();
          flag = false;
          break;
        }
        intList.Add(result);
      }
      if (flag)
        return intList;
      // Builds mRecursive and sets mIsNumeric and mIsGeometric, which containsElem and searchID
      // read.
      this.prepareSearch(library);
      // Only element and node lists are searched here; other types return the empty list.
      switch (this.mListType)
      {
        case StructListType.ELEMENT:
          int elemCount = this.Model.ModelRegistry.Elements2.Last;
          // Registry ids run from 1 up to and including Last. Empty slots are skipped.
          for (int index1 = 1; index1 <= elemCount; ++index1)
          {
            ZenviNia.Structure.Elements.StructElem elem = this.Model.ModelRegistry.Elements2[index1];
            if (elem != null && this.containsElem(elem))
              intList.Add(index1);
          }
          break;
        case StructListType.NODE:
          int nodeCount = this.Model.ModelRegistry.Nodes.Last;
          for (int index1 = 1; index1 <= nodeCount; ++index1)
          {
            StructNode node = this.Model.ModelRegistry.Nodes[index1];
            // Nodes are matched only by their id in the tree's text. Line and plane tokens play no
            // part here.
            if (node != null && this.searchID(index1) == StructList.SEARCHLIST.INCLUDED)
              intList.Add(index1);
          }
          break;
      }
      return intList;
    }

    internal bool isGeometric(StructList.ListLibrary library)
    {
      if (!this.mIsExpanded)
        this.expand(library);
      // A plain substring test on the whole expanded text against ten table entries. A match
      // anywhere, including inside another token, counts as geometric.
      if (this.mExpanded.Contains(StringTable.Get(12698)) || this.mExpanded.Contains(StringTable.Get(12711)) || (this.mExpanded.Contains(StringTable.Get(12708)) || this.mExpanded.Contains(StringTable.Get(12705))) || (this.mExpanded.Contains(StringTable.Get(12718)) || this.mExpanded.Contains(StringTable.Get(12715)) || (this.mExpanded.Contains(StringTable.Get(12712)) || this.mExpanded.Contains(StringTable.Get(12725)))) || this.mExpanded.Contains(StringTable.Get(12722)) || this.mExpanded.Contains(StringTable.Get(12735)))
        return true;
      return false;
    }

    /// <summary>
    /// Rebuilds the definition from its tokens. It returns false when a quoted name names no list
    /// of the current model.
    /// </summary>
    internal bool checkDef()
    {
      // Reads the lists of DocModel.Current, not Model. Every token, the last one included, is
      // followed by the 8305 string when the definition is rebuilt.
      string[] strArray = StructList.tokenize(this.mDef);
      this.mDef = "";
      bool valid = true;
      for (int index = 0; index <= strArray.GetUpperBound(0); ++index)
      {
        // Quoted names carry the 8927 marker at both ends; Replace strips both before the name is
        // looked up.
        if (strArray[index].StartsWith(StringTable.Get(8927)) && DocModel.Current.ModelRegistry.Lists.getByName(strArray[index].Replace(StringTable.Get(8927), "")) == null)
          valid = false;
        this.mDef = this.mDef + strArray[index] + StringTable.Get(8305);
      }
      return valid;
    }

    internal bool isValid()
    {
      return true;
    }

    internal string getName()
    {
      return this.Name;
    }

    internal bool isEmpty()
    {
      // Only the empty string counts as empty; a definition of spaces does not.
      return this.mDef == "";
    }

    internal string getExpanded(StructList.ListLibrary library)
    {
      if (!this.mIsExpanded)
        this.expand(library);
      return this.mExpanded;
    }

    internal static bool isGeometricToken(string token)
    {
      // Tokens longer than two characters are checked by their first two characters against six
      // entries. Tokens longer than one character are then checked by their first character. Both
      // checks ignore case. A token exactly as long as the prefix is not geometric.
      if (token.Length > 2)
      {
        string strA = token.Substring(0, 2);
        if (string.Compare(strA, StringTable.Get(12698), true) == 0 || string.Compare(strA, StringTable.Get(12711), true) == 0 || string.Compare(strA, StringTable.Get(12708), true) == 0 || string.Compare(strA, StringTable.Get(12705), true) == 0 || string.Compare(strA, StringTable.Get(12718), true) == 0 || string.Compare(strA, StringTable.Get(12715), true) == 0)
          return true;
      }
      if (token.Length > 1)
      {
        string strB = token.Substring(0, 1);
        if (string.Compare(strB, StringTable.Get(8713), true) == 0 || string.Compare(strB, StringTable.Get(8727), true) == 0 || string.Compare(strB, StringTable.Get(8727), true) == 0)
          return true;
      }
      return false;
    }

    internal string expand(StructList.ListLibrary library)
    {
      if (!this.mIsExpanded)
      {
        // Set before expanding; see mIsExpanded.
        this.mIsExpanded = true;
        this.mExpanded = StringTable.Get(8305);
        // An empty definition, or one that starts with entry 11740, returns entry 12731. mExpanded
        // stays at the lone 8305 string, and later calls return that cached text instead.
        if (!string.IsNullOrEmpty(this.mDef))
        {
          if (this.mDef.StartsWith(StringTable.Get(11740), true, CultureInfo.CurrentCulture))
            return StringTable.Get(12731);
          string[] strArray = StructList.tokenize(this.mDef);
          // When the first token is the exclusion keyword 12728, entry 12740 is put in front of it
          // so the expanded text has something before the first exclusion.
          if (string.Compare(StringTable.Get(12728), strArray[0], true) == 0)
          {
            this.mExpanded += StringTable.Get(12740);
          }
          this.mExpanded += StructList.expandTokens(strArray, true, library);
        }
        else
          return StringTable.Get(12731);
      }
      return this.mExpanded;
    }

    internal StructList.SEARCHLIST searchID(int id)
    {
      // The id is wrapped in the separator so that 12 does not match inside 112. This works
      // because expandTokens puts the separator before every number and after the last one.
      return this.search(new string[1]
      {
        StringTable.Get(8305) + id.ToString() + StringTable.Get(8305)
      });
    }

    internal StructList.SEARCHLIST search(string[] keys)
    {
      return this.mRecursive.search(keys);
    }

    internal StructList.SEARCHLIST searchGeometry(string[] keys, List<Point3d> points, double tolerance)
    {
      return this.mRecursive.searchGeometry(keys, points, tolerance);
    }

    internal bool buildSearch()
    {
      // Uses mExpanded as it stands and does not expand it, so expand must already have run.
      string[] strArray = StructList.tokenize(this.mExpanded);
      this.mRecursive = new StructList.ListRecursive(strArray, 0, strArray.Length - 1);
      return true;
    }

    internal bool prepareSearch(StructList.ListLibrary library)
    {
      // The order matters: expand, then build the tree, then set the two flags that containsElem
      // reads.
      this.expand(library);
      this.buildSearch();
      this.mIsGeometric = this.isGeometric(library);
      if (this.mIsGeometric)
        ggBasic.printMessage(StringTable.Get(12751));
      this.mIsNumeric = this.isNumeric(library);
      return true;
    }

    internal bool containsElem(ZenviNia.Structure.Elements.StructElem elem)
    {
      // Only ELEMENT lists can contain an element; every other type gives false.
      switch (this.mListType)
      {
        case StructListType.ELEMENT:
          if (this.mIsNumeric)
            return this.mRecursive.search(new string[1] { (StringTable.Get(8305) + elem.ID.ToString() + StringTable.Get(8305)) }) == StructList.SEARCHLIST.INCLUDED;
          if (this.mIsGeometric)
            return false;
          string str1 = StringTable.Get(12777);
          if (elem.mElemType == ZenviNia.Structure.Elements.StructElem.ELEMTYPE.AREA)
            str1 = StringTable.Get(12790);
          // The element matches if any key is found. The keys are its id, its group id after entry
          // 12787, its property id after entry 12784, its property id after the frame entry 12777
          // or the area entry 12790, and entry 12797.
          string[] strArray = new string[5]
          {
            StringTable.Get(8305) + elem.ID + StringTable.Get(8305),
            StringTable.Get(12787) + elem.mGroupID + StringTable.Get(8305),
            StringTable.Get(12784) + elem.mPropID + StringTable.Get(8305),
            StringTable.Get(8305) + str1 + elem.mPropID + StringTable.Get(8305),
            StringTable.Get(12797)
          };
          return this.mRecursive.search(strArray) == StructList.SEARCHLIST.INCLUDED;
      }
      return false;
    }

    internal static string[] tokenize(string def)
    {
      // Characters gather into the current token until a space, a parenthesis or a quote ends it.
      // Parentheses become the marker tokens 12702 and 12700.
      string str1 = "";
      ArrayList arrayList = new ArrayList();
      for (int index = 0; index < def.Length; ++index)
      {
        if (def[index] == '(')
        {
          if (str1 != "")
            arrayList.Add(str1);
          arrayList.Add(StringTable.Get(12702));
          str1 = "";
        }
        else if (def[index] == ')')
        {
          if (str1 != "")
            arrayList.Add(str1);
          arrayList.Add(StringTable.Get(12700));
          str1 = "";
        }
        else if (def[index] == '"')
        {
          // Quoted text, spaces included, becomes one token wrapped in the 8927 marker. A quote
          // that is never closed runs to the end of the string. When the inner loop ends, index is
          // on the closing quote, so the outer ++index steps past it.
          ++index;
          string str2 = StringTable.Get(8927);
          while (index < def.Length && def[index] != '"')
            str2 = str2 + def[index++];
          arrayList.Add(str2 + StringTable.Get(8927));
          str1 = "";
        }
        else if (def[index] == ' ')
        {
          if (str1 != "")
            arrayList.Add(str1);
          str1 = "";
        }
        else
          str1 = str1 + def[index];
      }
      if (str1 != "")
        arrayList.Add(str1);
      // Example: 1 2 (3) "a b" gives 1, 2, the open marker, 3, the close marker, and a b wrapped
      // in 8927 markers.
      return (string[])arrayList.ToArray(typeof(string));
    }

    internal static int findClosing(string[] tokens, int start)
    {
      // Depth of open markers seen after start that are still unclosed.
      int num1 = 0;
      int index;
      for (index = start + 1; index <= tokens.GetUpperBound(0); ++index)
      {
        if (string.Compare(tokens[index], StringTable.Get(12702), true) == 0)
          ++num1;
        if (string.Compare(tokens[index], StringTable.Get(12700), true) == 0)
        {
          if (num1 == 0)
            return index;
          --num1;
        }
      }
      // Returns the index of the close marker that matches the open marker at start, or
      // tokens.Length when there is none. Example: open, a, open, b, close, close with start 0
      // gives 5.
      return index;
    }

    internal static string expandDef(string def)
    {
      string[] tokens = StructList.tokenize(def);
      // Lists are not resolved here, so quoted names and numbered references stay in the text as
      // tokens.
      return StructList.expandTokens(tokens, false, DocModel.Current.ModelRegistry.Lists);
    }

    internal bool compactDef()
    {
      this.mDef = StructList.compact(this.mDef);
      // Cleared so that the next expand reads the rewritten definition.
      this.mIsExpanded = false;
      return true;
    }

    internal static string compact(string def)
    {
      string[] strArray = StructList.tokenize(def);
      string result = "";
      int upper = strArray.GetUpperBound(0);
      int index1 = 0;
      // The loop stops three tokens before the end, because each step looks up to three tokens
      // ahead. Tokens it does not reach are copied unchanged by the loop after it.
      for (; index1 <= upper - 3; ++index1)
      {
        // Geometric tokens and tokens with no number are copied as they are, never merged into a
        // range.
        if (StructList.isGeometricToken(strArray[index1]))
        {
          result = result + strArray[index1] + StringTable.Get(8305);
          continue;
        }
        StructList.listToken listToken1 = StructList.parseToken(strArray[index1]);
        if (listToken1 == null)
        {
          result = result + strArray[index1] + StringTable.Get(8305);
          continue;
        }
        StructList.listToken listToken4 = StructList.parseToken(strArray[index1 + 3]);
        int step = 0;
        bool isSequence = false;
        // A run needs four tokens with the same prefix (case ignored) and the same positive step
        // between each pair.
        if (listToken4 != null && string.Compare(listToken1.mPrefix, listToken4.mPrefix, true) == 0)
        {
          StructList.listToken listToken3 = StructList.parseToken(strArray[index1 + 2]);
          if (listToken3 != null && string.Compare(listToken1.mPrefix, listToken3.mPrefix, true) == 0)
          {
            StructList.listToken listToken2 = StructList.parseToken(strArray[index1 + 1]);
            if (listToken2 != null && string.Compare(listToken1.mPrefix, listToken2.mPrefix, true) == 0)
            {
              step = listToken2.mNumber - listToken1.mNumber;
              isSequence = step > 0 && listToken3.mNumber - listToken2.mNumber == step && listToken4.mNumber - listToken3.mNumber == step;
            }
          }
        }
        if (!isSequence)
        {
          result = result + listToken1.mPrefix + listToken1.mNumber + StringTable.Get(8305);
          continue;
        }
        int last = listToken4.mNumber;
        // Extends the run while the prefix matches and the step stays the same. index1 stops on
        // the first token that does not fit.
        for (index1 += 4; index1 <= upper; ++index1)
        {
          StructList.listToken nextToken = StructList.parseToken(strArray[index1]);
          if (nextToken == null || string.Compare(nextToken.mPrefix, listToken1.mPrefix, true) != 0 || nextToken.mNumber - last != step)
            break;
          last = nextToken.mNumber;
        }
        if (last < listToken1.mNumber)
        {
          result = result + listToken1.mPrefix + last.ToString() + StringTable.Get(8305);
          step = -step;
          last = listToken1.mNumber;
        }
        else
        {
          result = result + listToken1.mPrefix + listToken1.mNumber + StringTable.Get(8305);
        }
        // Steps back one token so that the loop's ++index1 lands on the token that ended the run.
        --index1;
        // Example: N1 N2 N3 N4 N7 gives N1, entry 12792, N4, then N7. A run 2 4 6 8 also gets
        // entry 12804 and 2, because its step is not 1.
        result = result + StringTable.Get(12792) + listToken1.mPrefix + last.ToString() + StringTable.Get(8305);
        if (step != 1)
          result = result + StringTable.Get(12804) + step.ToString() + StringTable.Get(8305);
      }
      for (; index1 <= upper; ++index1)
        result = result + strArray[index1] + StringTable.Get(8305);
      return result;
    }

    internal static string expandTokens(string[] tokens, bool resolveLists, StructList.ListLibrary library)
    {
      int upper = tokens.GetUpperBound(0);
      // The result starts with the separator, and every item is added with a separator before it,
      // so every number ends up with a separator on both sides.
      string result = StringTable.Get(8305);
      bool mod = false;
      bool flag = false;
      for (int index = 0; index <= upper; ++index)
      {
        string str2 = tokens[index];
        if (string.IsNullOrEmpty(str2))
          continue;
        // Keyword 12814 is copied through unchanged.
        if (string.Compare(str2, StringTable.Get(12814), true) == 0)
        {
          result = result + StringTable.Get(8305) + str2;
        }
        else if (string.Compare(str2, StringTable.Get(12810), true) == 0)
        {
          // Keyword 12810 adds entry 12822 and sets mod. If the token two places ahead is 12817,
          // it also adds 12830 and sets flag, so that 12841 is added after the next numbered item.
          result = result + StringTable.Get(12822);
          mod = true;
          if (index + 2 <= upper && string.Compare(tokens[index + 2], StringTable.Get(12817), true) == 0)
          {
            flag = true;
            result += StringTable.Get(12830);
          }
        }
        else if (string.Compare(str2, StringTable.Get(12702), true) == 0)
        {
          result = result + StringTable.Get(8305) + str2;
        }
        else if (string.Compare(str2, StringTable.Get(12700), true) == 0)
        {
          result = result + StringTable.Get(8305) + str2;
        }
        else if (str2.StartsWith(StringTable.Get(8927)))
        {
          // When resolving, a quoted name found in the library is replaced by its own expansion
          // between 12827 and 12839, and a name that is not found is dropped. When not resolving,
          // the name is kept as a token.
          if (resolveLists && library != null)
          {
            StructList structList = library.getByName(str2.Substring(1, str2.Length - 2));
            if (structList != null)
              result = result + StringTable.Get(12827) + structList.expand(library) + StringTable.Get(12839);
          }
          else
            result = result + StringTable.Get(8305) + str2;
        }
        else if (StructList.isGeometricToken(str2))
        {
          result = result + StringTable.Get(8305) + str2;
        }
        else
        {
          int skip = 0;
          StructList.listToken listToken1 = StructList.parseToken(str2);
          if (listToken1 == null)
            continue;
          int last = listToken1.mNumber;
          string prefix = listToken1.mPrefix;
          // The default step is 1. Only an explicit step of 0 gives the single first number; a
          // range whose end is below its start adds nothing.
          int step = 1;
          // Range form: start, keyword 12835, end, then optionally keyword 12832 and a step. The
          // step must parse as an int, and the end must be a token that parseToken accepts.
          if (index + 2 <= upper && string.Compare(tokens[index + 1], StringTable.Get(12835), true) == 0)
          {
            if (index + 4 <= upper && string.Compare(tokens[index + 3], StringTable.Get(12832), true) == 0)
            {
              step = int.Parse(tokens[index + 4]);
              skip += 2;
            }
            StructList.listToken listToken2 = StructList.parseToken(tokens[index + 2]);
            // The end token's prefix is ignored and the start token's prefix is used for every
            // number. Example: N3, 12835, 6, 12832, 2 gives N3 and N5.
            last = listToken2.mNumber;
            skip += 2;
          }
          // Moves past the tokens the range form used.
          index += skip;
          // This prefix refers to other lists by number. With resolveLists set, each numbered list
          // in the range is expanded from the library and wrapped in the nesting markers. A number
          // with no list in the library is dropped, as a quoted name that is not found is.
          if (string.Compare(prefix, StringTable.Get(12843), true) == 0)
          {
            if (resolveLists)
            {
              if (step == 0)
              {
                if (library[listToken1.mNumber] != null)
                  result = result + StringTable.Get(12827) + library[listToken1.mNumber].expand(library) + StringTable.Get(12839);
              }
              else
              {
                for (int number = listToken1.mNumber; number <= last; number += step)
                  if (library[number] != null)
                    result = result + StringTable.Get(12827) + library[number].expand(library) + StringTable.Get(12839);
              }
            }
            else
            {
              if (step == 0)
              {
                result = result + StringTable.Get(8305) + prefix + listToken1.mNumber.ToString();
              }
              else
              {
                for (int number = listToken1.mNumber; number <= last; number += step)
                  result = result + StringTable.Get(8305) + prefix + number.ToString();
              }
              if (mod)
              {
                if (flag)
                  result += StringTable.Get(12841);
                flag = false;
                mod = false;
              }
            }
          }
          else
          {
            if (step == 0)
            {
              result = result + StringTable.Get(8305) + prefix + listToken1.mNumber.ToString();
            }
            else
            {
              for (int number = listToken1.mNumber; number <= last; number += step)
                result = result + StringTable.Get(8305) + prefix + number.ToString();
            }
            if (mod)
            {
              if (flag)
                result += StringTable.Get(12841);
              flag = false;
              mod = false;
            }
          }
        }
      }
      result += StringTable.Get(8305);
      return result;
    }

    internal static string namesToIDs(string def, StructList.ListLibrary library)
    {
      string[] strArray1 = StructList.tokenize(def);
      string result = "";
      // Quoted names found in the library become prefix 12843 followed by the list id. Every other
      // token is copied. Each output token is followed by the 8305 string.
      for (int index1 = 0; index1 <= strArray1.GetUpperBound(0); ++index1)
      {
        string str = strArray1[index1];
        if (!string.IsNullOrEmpty(str))
        {
          if (str.StartsWith(StringTable.Get(8927)))
          {
            StructList structList = library.getByName(str.Replace(StringTable.Get(8927), ""));
            if (structList != null)
            {
              result = result + StringTable.Get(12843) + structList.ID + StringTable.Get(8305);
              continue;
            }
            result = result + str + StringTable.Get(8305);
            continue;
          }
          result = result + str + StringTable.Get(8305);
        }
      }
      return result;
    }

    internal static string idsToNames(string def, StructList.ListLibrary library)
    {
      string[] strArray1 = StructList.tokenize(def);
      string result = "";
      for (int index1 = 0; index1 <= strArray1.GetUpperBound(0); ++index1)
      {
        string str = strArray1[index1];
        if (!string.IsNullOrEmpty(str))
        {
          // The text after the first character is passed to int.Parse, which throws if it is not a
          // number. A list that is found becomes its name after the 8927 marker, followed by entry
          // 12854.
          if (str.StartsWith(StringTable.Get(12843)))
          {
            StructList structList = library[int.Parse(str.Substring(1))];
            if (structList != null)
            {
              result = result + StringTable.Get(8927) + structList.Name + StringTable.Get(12854);
              continue;
            }
            result = result + str + StringTable.Get(8305);
            continue;
          }
          result = result + str + StringTable.Get(8305);
        }
      }
      return result;
    }

    internal static StructList.listToken parseToken(string token)
    {
      string rest = token;
      string prefix = "";
      int result;
      // Moves characters from the front into the prefix until the rest parses as an int. Examples:
      // N12 gives N and 12; 12 gives an empty prefix and 12; N-3 gives N and -3; AB and the empty
      // string give null.
      while (!int.TryParse(rest, out result))
      {
        if (rest.Length <= 1)
          return null;
        prefix += rest.Substring(0, 1);
        rest = rest.Substring(1, rest.Length - 1);
      }
      StructList.listToken listToken = new StructList.listToken(prefix, result);
      return listToken;
    }

    /// <summary>
    /// A token split by parseToken into its leading text and its trailing number.
    /// </summary>
    internal class listToken
    {
      internal string mPrefix;
      internal int mNumber;

      internal listToken(string prefix, int number)
      {
        this.mPrefix = prefix;
        this.mNumber = number;
      }
    }

    /// <summary>
    /// The numbered lists of one model. The indexer and getByName come from StructureArray; expand
    /// and the search methods look referenced lists up here.
    /// </summary>
    internal class ListLibrary : StructureArray<StructList>
    {
      internal ListLibrary(StructureModel model)
            :base(model) { }

      internal bool[] getFlags(StructList list)
      {
        // Expands with this library and rebuilds the search tree before any flag is set.
        string expanded = list.expand(this);
        list.buildSearch();
        int n = 0;
        // The array covers ids 1 to Last of the current document model, for elements or for nodes.
        // For other types it has a single unused slot.
        if (list.mListType == StructListType.ELEMENT)
          n = DocModel.Current.ModelRegistry.Elements2.Last;
        if (list.mListType == StructListType.NODE)
          n = DocModel.Current.ModelRegistry.Nodes.Last;
        bool[] flagArray = new bool[n + 1];
        // Numeric lists set the flag of each id in the expanded text. Non-numeric node lists and
        // other types leave every flag false.
        if (list.isNumeric(this))
        {
          for (int index1 = 1; index1 <= n; ++index1)
            flagArray[index1] = false;
          string[] ss = StructList.tokenize(expanded);
          for (int ind = 0; ind <= ss.GetUpperBound(0); ++ind)
          {
            int index2 = int.Parse(ss[ind]);
            flagArray[index2] = true;
          }
          return flagArray;
        }
        if (list.mListType == StructListType.ELEMENT)
        {
          for (int i = 1; i <= n; ++i)
          {
            ZenviNia.Structure.SAP.SAPElem sapElem = DocModel.Current.ModelRegistry.Elements2[i] as ZenviNia.Structure.SAP.SAPElem;
            // Only entries that are SAPElem can be flagged; other entries stay false.
            flagArray[i] = sapElem != null && list.containsElem(sapElem);
          }
        }
        return flagArray;
      }

      internal string[] getNames(StructListType type)
      {
        List<string> stringList = new List<string>();
        foreach (StructList structList in this)
        {
          // Lists whose Status casts to 0 and whose type matches are kept, in library order.
          if (structList.isType(type) && (int)structList.Status == 0)
            stringList.Add(structList.getName());
        }
        return stringList.ToArray();
      }
    }

    /// <summary>
    /// One level of the search tree. mText holds the plain tokens this level includes, and mLines
    /// and mPlanes hold its geometric tokens. mExcluded holds what follows exclusion keywords, and
    /// mNext holds the tokens after them.
    /// </summary>
    internal class ListRecursive
    {
      internal StructList.ListRecursive mExcluded;
      internal StructList.ListRecursive mNext;
      /// <summary>
      /// Each token is appended followed by the separator, so keys wrapped in separators match
      /// whole tokens only.
      /// </summary>
      internal string mText = StringTable.Get(8305);
      internal List<StructList.ListRecursive.ListLine> mLines = new List<StructList.ListRecursive.ListLine>();
      internal List<StructList.ListRecursive.ListPlane> mPlanes = new List<StructList.ListRecursive.ListPlane>();

      internal ListRecursive(string[] tokens, int start, int end)
      {
        int length = tokens.Length;
        if (tokens == null)
        {
          this.mText = StringTable.Get(8305);
        }
        else
        {
          bool flag = false;
          int num;
          // Scans for the exclusion keyword 12728. The scan stops before end, so a keyword in the
          // last position is treated as a plain token.
          for (num = start; num < end; ++num)
          {
            if (string.Compare(StringTable.Get(12728), tokens[num], true) == 0)
            {
              flag = true;
              // Tokens before the keyword are included at this level.
              this.addTokens(tokens, start, num - 1);
              while (string.Compare(StringTable.Get(12728), tokens[num], true) == 0)
              {
                // A keyword followed by an open marker excludes the whole group up to its matching
                // close marker, and scanning goes on after it.
                if (num + 1 < length && tokens[num + 1] == StringTable.Get(12702))
                {
                  int index = StructList.findClosing(tokens, num + 1);
                  this.addExcluded(tokens, num + 2, index - 1);
                  num = index + 1;
                  if (num >= end)
                    break;
                }
                else
                {
                  ++num;
                  this.addExcluded(tokens, num, num);
                  // The rest starts after the excluded token, as after a group.
                  if (++num >= end)
                    break;
                }
              }
              // Example: a, 12728, b, c gives a at this level, b in mExcluded and c in mNext.
              this.mNext = new StructList.ListRecursive(tokens, num, end);
              break;
            }
          }
          if (!flag)
            this.addTokens(tokens, start, end);
          else if (num < end)
            this.mNext = new StructList.ListRecursive(tokens, num, end);
        }
      }

      internal bool addTokens(string[] tokens, int start, int end)
      {
        // Both ends are inclusive. Plane parsing is tried before line parsing, and anything that
        // is neither goes into the text.
        for (int index = start; index <= end; ++index)
        {
          string str = tokens[index];
          StructList.ListRecursive.ListPlane listPlane = null;
          StructList.ListRecursive.ListLine listLine = null;
          if (StructList.ListRecursive.ListPlane.tryParse(str, out listPlane))
            this.mPlanes.Add(listPlane);
          else if (StructList.ListRecursive.ListLine.tryParse(str, out listLine))
            this.mLines.Add(listLine);
          else
            this.mText = this.mText + str + StringTable.Get(8305);
        }
        return true;
      }

      internal bool addExcluded(string[] tokens, int start, int end)
      {
        // The first exclusion builds a full subtree, which can hold exclusions of its own. Later
        // exclusions at this level are appended flat to that subtree's text, lines and planes.
        if (this.mExcluded == null)
        {
          this.mExcluded = new StructList.ListRecursive(tokens, start, end);
        }
        else
        {
          for (int index = start; index <= end; ++index)
          {
            string str = tokens[index];
            StructList.ListRecursive.ListPlane listPlane = null;
            if (StructList.ListRecursive.ListPlane.tryParse(str, out listPlane))
            {
              this.mExcluded.mPlanes.Add(listPlane);
            }
            else
            {
              StructList.ListRecursive.ListLine listLine = null;
              if (StructList.ListRecursive.ListLine.tryParse(str, out listLine))
              {
                this.mExcluded.mLines.Add(listLine);
              }
              else
              {
                StructList.ListRecursive listRecursive = this.mExcluded;
                listRecursive.mText = listRecursive.mText + str + StringTable.Get(8305);
              }
            }
          }
        }
        return true;
      }

      internal StructList.SEARCHLIST searchGeometry(string[] keys, List<Point3d> points, double tolerance)
      {
        // Later parts win: a result from mNext is returned first, then an exclusion match, then
        // this level's own text, lines and planes.
        if (this.mNext != null)
        {
          switch (this.mNext.searchGeometry(keys, points, tolerance))
          {
            case StructList.SEARCHLIST.EXCLUDED:
              return StructList.SEARCHLIST.EXCLUDED;
            case StructList.SEARCHLIST.INCLUDED:
              return StructList.SEARCHLIST.INCLUDED;
          }
        }
        if (this.mExcluded != null && this.mExcluded.searchGeometry(keys, points, tolerance) == StructList.SEARCHLIST.INCLUDED)
          return StructList.SEARCHLIST.EXCLUDED;
        if (this.mText == null)
          return StructList.SEARCHLIST.NOTFOUND;
        for (int index = 0; index < keys.Length; ++index)
        {
          // Text containing entry 11751 matches any key. With an empty key array, the text cannot
          // match at all.
          if (0 <= this.mText.IndexOf(StringTable.Get(11751), StringComparison.InvariantCultureIgnoreCase))
            return StructList.SEARCHLIST.INCLUDED;
          if (0 <= this.mText.IndexOf(keys[index], StringComparison.InvariantCultureIgnoreCase))
            return StructList.SEARCHLIST.INCLUDED;
        }
        for (int index1 = 0; index1 < this.mLines.Count; ++index1)
        {
          // A line includes the set only when every point lies within tolerance of it. With no
          // points, the first line includes.
          bool flag = true;
          for (int index2 = 0; index2 < points.Count; ++index2)
          {
            if (!this.mLines[index1].contains(points[index2], tolerance))
              flag = false;
          }
          if (flag)
            return StructList.SEARCHLIST.INCLUDED;
        }
        for (int num = 0; num < this.mPlanes.Count; ++num)
        {
          bool flag = true;
          for (int index = 0; index < points.Count; ++index)
          {
            if (!this.mPlanes[num].contains(points[index], tolerance))
              flag = false;
          }
          if (flag)
            return StructList.SEARCHLIST.INCLUDED;
        }
        return StructList.SEARCHLIST.NOTFOUND;
      }

      internal StructList.SEARCHLIST search(string[] keys)
      {
        // The same precedence as searchGeometry, without lines and planes.
        if (this.mNext != null)
        {
          switch (this.mNext.search(keys))
          {
            case StructList.SEARCHLIST.EXCLUDED:
              return StructList.SEARCHLIST.EXCLUDED;
            case StructList.SEARCHLIST.INCLUDED:
              return StructList.SEARCHLIST.INCLUDED;
          }
        }
        if (this.mExcluded != null && this.mExcluded.search(keys) == StructList.SEARCHLIST.INCLUDED)
          return StructList.SEARCHLIST.EXCLUDED;
        if (this.mText != null)
        {
          for (int index = 0; index < keys.Length; ++index)
          {
            // Text containing entry 11751 includes any key.
            if (0 <= this.mText.IndexOf(StringTable.Get(11751), StringComparison.InvariantCultureIgnoreCase))
              return StructList.SEARCHLIST.INCLUDED;
            if (0 <= this.mText.IndexOf(keys[index], StringComparison.InvariantCultureIgnoreCase))
              return StructList.SEARCHLIST.INCLUDED;
          }
        }
        return StructList.SEARCHLIST.NOTFOUND;
      }

      internal class ListLine
      {
        internal AXIS mAxis;
        internal Point3d mPoint;

        internal static bool tryParse(string token, out StructList.ListRecursive.ListLine line)
        {
          // The first character gives the axis (8713, 8727 or 8725, case ignored), and the rest
          // must be an existing node id in the current document model. A one-character token fails
          // because its empty rest does not parse.
          line = null;
          if (token.Length < 1)
            return false;
          int result;
          if (!int.TryParse(token.Substring(1), out result))
            return false;
          StructNode structNode = DocModel.Current.ModelRegistry.Nodes[result];
          if (structNode == null)
            return false;
          if (string.Compare(token.Substring(0, 1), StringTable.Get(8713), true) == 0)
          {
            line = new StructList.ListRecursive.ListLine(AXIS.X, structNode.Point);
            return true;
          }
          if (string.Compare(token.Substring(0, 1), StringTable.Get(8727), true) == 0)
          {
            line = new StructList.ListRecursive.ListLine(AXIS.Y, structNode.Point);
            return true;
          }
          if (string.Compare(token.Substring(0, 1), StringTable.Get(8725), true) == 0)
          {
            line = new StructList.ListRecursive.ListLine(AXIS.Z, structNode.Point);
            return true;
          }
          return false;
        }

        internal ListLine(AXIS axis, Point3d point)
        {
          mAxis = axis;
          this.mPoint = new Point3d(point.X, point.Y, point.Z);
        }

        internal bool contains(Point3d point, double tolerance)
        {
          // Only the coordinate of the stored axis is compared, and the difference must be
          // strictly less than tolerance.
          if (this.mAxis != AXIS.X)
          {
            if (this.mAxis != AXIS.Y)
              return Math.Abs(this.mPoint.Z - point.Z) < tolerance;
            return Math.Abs(this.mPoint.Y - point.Y) < tolerance;
          }
          if (Math.Abs(this.mPoint.X - point.X) < tolerance)
            return true;
          return false;
        }
      }

      internal class ListPlane
      {
        internal StructList.ListRecursive.ListPlaneTYPE mPlaneType;
        internal Point3d mPoint;

        internal static bool tryParse(string token, out StructList.ListRecursive.ListPlane plane)
        {
          // The first two characters give the plane type, and the rest must be an existing node id
          // in the current document model.
          plane = null;
          if (token.Length < 2)
            return false;
          int result;
          if (!int.TryParse(token.Substring(2), out result))
            return false;
          StructNode structNode = DocModel.Current.ModelRegistry.Nodes[result];
          if (structNode == null)
            return false;
          if (string.Compare(token.Substring(0, 2), StringTable.Get(12698), true) == 0 || string.Compare(token.Substring(0, 2), StringTable.Get(12711), true) == 0)
          {
            plane = new StructList.ListRecursive.ListPlane(StructList.ListRecursive.ListPlaneTYPE.XY, structNode.Point);
            return true;
          }
          else if (string.Compare(token.Substring(0, 2), StringTable.Get(12708), true) == 0 || string.Compare(token.Substring(0, 2), StringTable.Get(12705), true) == 0)
          {
            plane = new StructList.ListRecursive.ListPlane(StructList.ListRecursive.ListPlaneTYPE.YZ, structNode.Point);
            return true;
          }
          else if (string.Compare(token.Substring(0, 2), StringTable.Get(12718), true) == 0)
          {
            plane = new StructList.ListRecursive.ListPlane(StructList.ListRecursive.ListPlaneTYPE.ZX, structNode.Point);
            return true;
          }
          else if (string.Compare(token.Substring(0, 2), StringTable.Get(12715), true) == 0)
          {
            plane = new StructList.ListRecursive.ListPlane(StructList.ListRecursive.ListPlaneTYPE.ZX, structNode.Point);
            return true;
          }
          else
            return false;
        }

        internal ListPlane(StructList.ListRecursive.ListPlaneTYPE planeType, Point3d point)
        {
          this.mPoint = point;
          this.mPlaneType = planeType;
        }

        internal bool contains(Point3d point, double tolerance)
        {
          // XY compares Z, YZ compares X and ZX compares Y, each strictly within tolerance of the
          // node's coordinate.
          if (this.mPlaneType == StructList.ListRecursive.ListPlaneTYPE.XY)
            return Math.Abs(point.Z - this.mPoint.Z) < tolerance;
          if (this.mPlaneType == StructList.ListRecursive.ListPlaneTYPE.YZ)
            return Math.Abs(point.X - this.mPoint.X) < tolerance;
          if (this.mPlaneType == StructList.ListRecursive.ListPlaneTYPE.ZX)
            return Math.Abs(point.Y - this.mPoint.Y) < tolerance;
          return false;
        }
      }

      internal enum ListPlaneTYPE
      {
        XY,
        YZ,
        ZX,
      }
    }

    /// <summary>
    /// Caches one list's result for each index in an array that grows on demand.
    /// </summary>
    internal class Searched
    {
      internal StructList.SEARCHLIST[] mResults = new StructList.SEARCHLIST[0];
      internal StructList mList;
      internal int mMaxIndex;

      internal Searched(StructList list, int maxIndex)
      {
        this.mList = list;
        // Builds the tree from mExpanded as it stands, without expanding.
        if (this.mList != null) this.mList.buildSearch();
        this.mResults = new StructList.SEARCHLIST[maxIndex + 1];
        this.mMaxIndex = maxIndex;
        this.reset();
      }

      internal void include(int index)
      {
        if (index > this.mMaxIndex)
        {
          // Growth example: with mMaxIndex 10, include(20) makes an array of length 24 and sets
          // mMaxIndex to 23. The new slots start at NOTFOUND, the enum's zero value.
          StructList.SEARCHLIST[] sslist = new StructList.SEARCHLIST[(int) (index * 1.2)];
          Array.Copy(this.mResults, sslist, this.mMaxIndex);
          this.mResults = sslist;
          this.mMaxIndex = (int) (index * 1.2 - 1.0);
        }
        // Indexes of 0 or less are not recorded, although the array may still have grown.
        if (index <= 0)
          return;
        this.mResults[index] = StructList.SEARCHLIST.INCLUDED;
      }

      internal void reset()
      {
        // Fills every slot from 0 to mMaxIndex with EXCLUDED.
        for (int index = 0; index <= this.mMaxIndex; ++index)
          this.mResults[index] = StructList.SEARCHLIST.EXCLUDED;
      }

      internal StructList.SEARCHLIST search(int index, string[] keys)
      {
        if (index < 0)
          return StructList.SEARCHLIST.NOTFOUND;
        if (index > this.mMaxIndex)
        {
          StructList.SEARCHLIST[] sslist = new StructList.SEARCHLIST[(int) (index * 1.2)];
          Array.Copy(this.mResults, sslist, this.mMaxIndex);
          this.mResults = sslist;
          this.mMaxIndex = (int) (index * 1.2 - 1.0);
        }
        // The list is searched only for slots still at NOTFOUND; any other stored value is
        // returned as it is.
        if (this.mResults[index] == StructList.SEARCHLIST.NOTFOUND && this.mList != null && keys != null)
          this.mResults[index] = this.mList.search(keys);
        return this.mResults[index];
      }

      internal StructList.SEARCHLIST searchGeometry(int index, string[] keys, List<Point3d> points, double tolerance)
      {
        if (index < 0)
          return StructList.SEARCHLIST.NOTFOUND;
        if (index > this.mMaxIndex)
        {
          StructList.SEARCHLIST[] sslist = new StructList.SEARCHLIST[(int) (index * 1.2)];
          Array.Copy(this.mResults, sslist, this.mMaxIndex);
          this.mResults = sslist;
          this.mMaxIndex = (int) (index * 1.2 - 1.0);
        }
        if (this.mResults[index] == StructList.SEARCHLIST.NOTFOUND && this.mList != null && keys != null)
          this.mResults[index] = this.mList.searchGeometry(keys, points, tolerance);
        return this.mResults[index];
      }
    }

    internal enum SEARCHLIST
    {
      /// <summary>
      /// NOTFOUND is the zero value, so it is the value of new array slots.
      /// </summary>
      NOTFOUND,
      INCLUDED,
      EXCLUDED,
    }
  }
}
