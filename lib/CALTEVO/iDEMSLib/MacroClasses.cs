using System;
using System.Data.OleDb;
using System.IO;

using QuaneRex;

namespace CALTEVO.iDEMSLib
{
  /// <summary>
  /// Whether a file to be used for filtering is a .las file or 
  /// a .lwf file
  /// </summary>
  public enum LASFileType { Source, WSegment, Unknown }

  public enum MacroColumn : int
  {
    Name = 0,
    Overedge = 1,
    UseProcessedNeighbors = 2,
    Storage = 3,
    SavePoints = 4,
    FilePath = 5,
    PreKeyins = 6,
    PostKeyins = 7,
    Description = 8
  }

  public enum RasterizeMethod : int { NearestNeighbor = 0, Interpolation = 1, Insertion = 2 }

  public enum eMacroStorage : byte { File = 0, RepositoryBlob = 1 }

  public enum SrcGraphicType : int { ConvexHull = 0, DetailedGraphic = 1 }
  public enum eColorMethod : int
  {
    /// <summary>
    /// Use the class coloring
    /// </summary>
    Class = 0,
    /// <summary>
    /// Use the elevation coloring
    /// </summary>
    Elevation = 1,
    /// <summary>
    /// Makes the points only display over voids
    /// </summary>
    VoidsOnly = 2,
    /// <summary>
    /// Use the strip coloring
    /// </summary>
    Strip = 3,
    /// <summary>
    /// Uses the return coloring
    /// </summary>
    Return = 4,
    /// <summary>
    /// Uses the grayscale coloring
    /// </summary>
    Grayscale = 5,
    /// <summary>
    /// Uses the Delta-Z coloring
    /// </summary>
    DeltaZ = 6,
    /// <summary>
    /// Uses the RGB coloring
    /// </summary>
    RGB = 7,
    /// <summary>
    /// Uses the image coloring
    /// </summary>
    Image = 8
  };

  public enum ReturnType : int
  {
    All = 0,
    First = 1,
    Last = 2,
    Single = 3,
    FirstOfMany = 4,
    LastOfMany = 5,
    Checked = 6,

    // names used by DefineOutput
    ANY = All,
    FIRST = First,
    LAST = Last,
    SINGLE = Single,
    FIRST_OF_MANY = FirstOfMany,
    LAST_OF_MANY = LastOfMany,
    CHECKED_ONLY = Checked
  }
  [Flags]
  public enum ReturnNums : int
  {
    None = 0,
    R1 = 1,
    R2 = 2,
    R3 = 4,
    R4 = 8,
    R5 = 16,
    RL = 32,

    // names used by DefineOutput
    NONE = None,
    ONE = R1,
    TWO = R2,
    THREE = R3,
    FOUR = R4,
    FIVE = R5,
    LAST = RL
  }

  [Flags]
  public enum PointTypes : byte
  {
    FilterSynthetic = 1,
    IncludeSynthetic = 2,

    FilterKeypoint = 4,
    IncludeKeypoint = 8,

    FilterWithheld = 16,
    IncludeWithheld = 32,

    NoFiltering = 0,

    // names used by DefineOutput: X filters on the flag, X_CHECKBIT keeps only the points that have it
    NONE = NoFiltering,
    SYNTHETIC = FilterSynthetic,
    SYNTHETIC_CHECKBIT = IncludeSynthetic,
    KEYPOINT = FilterKeypoint,
    KEYPOINT_CHECKBIT = IncludeKeypoint,
    WITHHELD = FilterWithheld,
    WITHHELD_CHECKBIT = IncludeWithheld,

    // names used by ClassFilter
    nonSynthetic = FilterSynthetic,
    Synthetic = IncludeSynthetic,
    KeypointOffPt = FilterKeypoint,
    KeypointOnPt = IncludeKeypoint,
    notWithheld = FilterWithheld,
    Withheld = IncludeWithheld
  }

  public enum StorageMode : byte { File = 0, Repository = 1 }

  public enum eGradationMethod : int
  {
    Continuous = 0,
    Discrete = 1,

    // names used by ElevationColorControl and PointVue
    eContinuousGradation = Continuous,
    Rainbow = Continuous,
    LINEAR = Continuous,
    Hue = Discrete
  }
  public enum eCompressionMethod : int { None = 0, JPEG = 1 }

  public enum eSecondaryInterp : int
  {
    IOnly = 0,
    Class = 1,
    ID = 2,
    Z = 3,
    RGB = 4
  }
}
