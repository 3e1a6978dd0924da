/*
 * Queries the services host about updates, sending the encrypted client data in a "data" header on
 * GET requests. CheckForUpdate reports false on any error. GetLatestUpdateInfo lets errors reach
 * its caller.
 */
using Melsatix.WebServices.Interfaces;
using System;
using System.Net.Http;
using Telbebex.TransferFiles.Tools.Helpers;

namespace Melsatix.WebServices.UpdateService;

public class UpdateInfoService: IUpdateInfoService
{
    public bool CheckForUpdate(string encryptedData)
    {
        try
        {
            HttpClient _client = new(){ DefaultRequestHeaders = { { "data", encryptedData.ToString() } } };
            var response = _client.GetAsync($"{ConnectionConsts.ServicesIPAddress}updateservice/Check").Result;
            // True only for a success status whose body parses as a boolean true.
            // Convert.ToBoolean ignores case, so "True" counts, while a body such as "1" throws
            // and gives false.
            return response.IsSuccessStatusCode && Convert.ToBoolean(response.Content.ReadAsStringAsync().Result);
        }
        catch
        {
            return false;
        }
    }

    public byte[] GetLatestUpdateInfo(string encryptedData)
    {
        try
        {
            HttpClient _client = new(){ DefaultRequestHeaders = { { "data", encryptedData.ToString() } } };
            var response = _client.GetAsync($"{ConnectionConsts.ServicesIPAddress}updateservice/GetVersionsInformation").Result;
            response.EnsureSuccessStatusCode();
            // The body is a JSON string, so its quotes are trimmed before base64 decoding. For
            // example, "\"AQI=\"" becomes AQI= and decodes to the bytes 01 02.
            return Convert.FromBase64String(response.Content.ReadAsStringAsync().Result.Trim('\"'));
        }
        catch(Exception)
        {
            throw;
        }
    }
}
