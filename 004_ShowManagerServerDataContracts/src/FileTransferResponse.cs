/*
 * Reports whether a file transfer succeeded, along with an error message.
 */
using System;

namespace ShowManager.Server.Data.Contracts
{
  public class FileTransferResponse
  {
    public Boolean Result { get; set; }
    public String ErrorMessage { get; set; }
  }
}
