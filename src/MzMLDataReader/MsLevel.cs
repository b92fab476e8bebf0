/*
 * Lists the spectrum levels a reader can tell apart: an invalid marker, MS and MS/MS.
 */
namespace MzMLDataReader {
  public enum MsLevel {
    Invalid,
    Ms,
    Msms
  }
}
