/*
 * Migrates filter groups stored as .fgroup files under Config\FilterGroups. Each file is read with
 * a protobuf loader built on the old model and converted into a new FilterGroup by copying every
 * field one for one. Output goes to FilterGroup's relative directory under the working directory,
 * named by the group's own GetFileName.
 */
using Common;
using ZenreVex.Common;
using ZenreVex.Model;
using System;
using System.Runtime.CompilerServices;

namespace ConvertFrom2_0Lib
{
  public class FilterGroupsConverter
  {
    [MethodImpl]
    public void ConvertFilterGroups()
    {
      RefactoredObjectConverter.ConvertAll<ConvertFrom2_0Lib.Old.FilterGroup>(Environment.CurrentDirectory + "\\Config\\FilterGroups", ".fgroup", oldGroup =>
      {
        FilterGroup group = ConvertFilterGroup(oldGroup);
        // Saving uses the default protobuf service, while loading needs the old model passed to
        // the loader.
        new SaveLoadObjectProto().SaveObject(Environment.CurrentDirectory + PathsProvider.GetRelativeDir<FilterGroup>() + "\\" + group.GetFileName(), group);
      }, false, new SaveLoadObjectProto(ConvertFrom2_0Lib.Old.ProtobufOldModel.Model));
    }

    [MethodImpl]
    public FilterGroup ConvertFilterGroup(ConvertFrom2_0Lib.Old.FilterGroup oldGroup)
    {
      return new FilterGroup
      {
        Abbreviation = oldGroup.Abbreviation,
        Color = oldGroup.Color,
        Description = oldGroup.Description,
        FilterId = oldGroup.FilterId,
        Id = oldGroup.Id,
        IsBase = oldGroup.IsBase,
        IsWeak = oldGroup.IsWeak,
        Name = oldGroup.Name,
      };
    }
  }
}
