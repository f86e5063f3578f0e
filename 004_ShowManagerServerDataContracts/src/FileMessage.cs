/*
 * Carries a file name together with its raw contents as bytes.
 */
namespace ShowManager.Server.Data.Contracts
{
  public class FileMessage
  {
    public string FileName { get; set; }
    public byte[] FileContents { get; set; }
  }
}
