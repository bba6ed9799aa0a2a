/*
 * Describes an auto-select frame section: a list of candidate section IDs with an optional
 * starting index and notes. updateCOM sends the candidates' names to the SAP model. initSection
 * borrows the section properties of the starting or middle candidate. WriteFrameGroups writes one
 * table row per candidate, resolving each ID through the model registry at every call.
 */
using ETABSv1;
using ZenviNia.Structure.Props;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.SAP
{
  public class SAPAutoSelect : SAPSect
  {
    public SAPAutoSelect()
    {
    }

    public SAPAutoSelect(string name, List<StructPropSec> candidates, int initialIndex, string notes, SAPAutoSelect.Type type)
    {
      Name = name;
      mInitialIndex = initialIndex;
      // Only the IDs are stored, and each method resolves them again through
      // ModelRegistry.Sections.
      for (int num = 0; num < candidates.Count; num++)
      {
        mCandidateIDs.Add(candidates[num].ID);
      }
      mNotes = notes;
      mSelectType = type;
    }

    internal override bool updateCOM(cSapModel model, double scaleFac, double loadFac)
    {
      string[] array = new string[mCandidateIDs.Count];
      for (int i = 0; i < mCandidateIDs.Count; i++)
      {
        StructPropSec structPropSec = ProjectContext.ModelRegistry.Sections[mCandidateIDs[i]];
        // A missing section leaves a null name in its slot, and that slot is still sent to the
        // model.
        if (structPropSec != null)
        {
          array[i] = structPropSec.Name;
        }
      }
      string startSection = StringTable.Get(11662);
      // Without an initial index the start is a string-table default. An index at or beyond the
      // candidate count throws here.
      if (mInitialIndex >= 0)
      {
        startSection = array[mInitialIndex];
      }
      // Only STEEL lists are sent, so COLDFORMED and ALUMINIUM do nothing. A nonzero API result
      // only prints a message, and the method returns true either way.
      if (mSelectType == SAPAutoSelect.Type.STEEL)
      {
        if (model.PropFrame.SetAutoSelectSteel(Name, mCandidateIDs.Count, ref array, startSection, mNotes, "") != 0)
        {
          ggBasic.printMessage(StringTable.Get(13580));
        }
      }
      return true;
    }

    public override void initSection(bool genGeometry)
    {
      int index;
      if (mInitialIndex >= 0)
      {
        index = mInitialIndex;
      }
      else
      {
        // With no initial index the middle candidate is used: 5 candidates give index 2, and 4
        // also give index 2. An empty list fails on the lookup below.
        index = mCandidateIDs.Count / 2;
      }
      StructPropSec structPropSec = ProjectContext.ModelRegistry.Sections[mCandidateIDs[index]];
      if (structPropSec == null)
      {
        return;
      }
      // The candidate is initialised first so its mSectProps can be shared; mParseDef is cleared
      // before the base initSection runs.
      structPropSec.initSection(genGeometry);
      mSectProps = structPropSec.mSectProps;
      mParseDef = false;
      base.initSection(genGeometry);
    }

    /// <summary>
    /// Writes the list into the auto select table: one row per candidate, the first also naming
    /// the starting section (the median when no initial index is in range).
    /// </summary>
    internal bool WriteFrameGroups(double factorL, double factorF, BasicPipeTable writer)
    {
      for (int i = 0; i < mCandidateIDs.Count; i++)
      {
        StructPropSec sec = ProjectContext.ModelRegistry.Sections[mCandidateIDs[i]];
        TableRow row = writer.AddRow();
        row[StringTable.Lookup(47402)] = Name;
        if (i == 0)
          row[StringTable.Lookup(47340)] = mInitialIndex >= 0 && mInitialIndex < mCandidateIDs.Count ? ProjectContext.ModelRegistry.Sections[mCandidateIDs[mInitialIndex]]?.Name ?? "" : StringTable.Get(11662);
        // A candidate missing from the registry still gets a row, with an empty section name.
        row[StringTable.Lookup(47352)] = sec == null ? "" : sec.Name;
      }
      return true;
    }

    internal SAPAutoSelect.Type mSelectType = SAPAutoSelect.Type.STEEL;

    internal List<int> mCandidateIDs = new List<int>();

    internal int mInitialIndex = -1;

    internal string mNotes = "";

    public enum Type
    {
      STEEL,
      COLDFORMED,
      ALUMINIUM
    }
  }
}
