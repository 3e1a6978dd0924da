/*
 * Contract for asking whether an update exists and for fetching the latest update information as
 * bytes.
 */
namespace Melsatix.WebServices.Interfaces;

public interface IUpdateInfoService
{
    bool CheckForUpdate(string encryptedData);

    byte[] GetLatestUpdateInfo(string encryptedData);
}
