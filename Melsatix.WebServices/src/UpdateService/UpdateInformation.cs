/*
 * One update entry as a plain property bag, with no checks on its values.
 */
using System;

namespace Melsatix.WebServices.UpdateService;

public class UpdateInformation
{
    public string Version { get; set; }
    public decimal Size { get; set; }
    public DateTime Date { get; set; }
    public string URL { get; set; }
    public string Details { get; set; }
}
