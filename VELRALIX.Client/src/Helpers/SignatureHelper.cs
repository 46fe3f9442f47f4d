/*
 * Signs byte arrays as CMS/PKCS#7 messages with an X509 certificate, verifies and unpacks signed
 * messages, finds certificates in the Windows personal store by serial number or through a
 * selection dialog, and shifts string characters for masking. Failures are mostly turned into an
 * out error string with line breaks removed plus a null or placeholder result rather than an
 * exception. Methods that open a certificate store close it in a finally block, whatever the
 * outcome.
 */
using VELRALIX.Client.Resources;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace VELRALIX.Client.Helpers
{
    public static class SignatureHelper
    {
        public static byte[] CreateSignedData(byte[] originData, X509Certificate2 certificate, bool detached, out string error)
        {
            // With detached set, the encoded message carries only the signature and not the data,
            // so the original bytes must be kept to verify it later.
            SignedCms signedCms = new SignedCms(new ContentInfo(originData), detached);
            var signer = new CmsSigner
            {
                Certificate = certificate
            };

            try
            {
                // PIN prompts are suppressed whenever the process is not user-interactive, such as
                // a service; only CryptographicException is caught, so other exceptions reach the
                // caller.
                signedCms.ComputeSignature(signer, !Environment.UserInteractive);
            }
            catch(CryptographicException ex)
            {
                error = ex.Message.Replace("\r\n", "");
                return null;
            }

            error = string.Empty;
            byte[] temp = signedCms.Encode();

            signedCms = null;
            return temp;
        }

        public static byte[] DecodeSignedData(byte[] signedData, out string error)
        {
            SignedCms signedCms = new SignedCms();
            try
            {
                signedCms.Decode(signedData);
                // CheckSignature(true) checks only the signature against the embedded signer
                // certificate, without validating the certificate chain; a bad signature throws
                // and becomes the error.
                signedCms.CheckSignature(true);
            }
            catch (CryptographicException ex)
            {
                error = ex.Message.Replace("\r\n", "");
                return null;
            }

            error = string.Empty;
            // For an attached message this is the original payload that was signed.
            byte[] origData = signedCms.ContentInfo.Content;

            signedCms = null;
            return origData;
        }

        public static X509Certificate2 GetCertificate(string certNum, bool isUserCert, out string error)
        {
            error = string.Empty;
            // isUserCert selects the current user's personal store, otherwise the local machine's.
            X509Store store = new X509Store(StoreName.My, !isUserCert ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                // The last argument limits the search to currently valid certificates, so an
                // expired certificate with the right serial number is reported as not found; the
                // first match is returned.
                X509Certificate2Collection col = store.Certificates.Find(X509FindType.FindBySerialNumber, certNum, true);

                if (col.Count > 0)
                {
                    return col[0];
                }

                error = ResourceProvider.GetString("CERTNOTFOUND");
                return null;
            }
            catch (Exception ex)
            {
                error = ex.Message.Replace("\r\n", "");
                return null;
            }
            finally
            {
                store.Close();
            }
        }

        public static X509Certificate2 GetCertificate(byte[] signedData, out string error)
        {
            SignedCms signedCms = new SignedCms();
            try
            {
                signedCms.Decode(signedData);
            }
            catch (CryptographicException ex)
            {
                error = ex.Message.Replace("\r\n", "");
                return null;
            }

            // A message with no embedded certificates is an error, while one that has certificates
            // but no signer info returns null with an empty error.
            if (signedCms.Certificates.Count == 0)
            {
                error = ResourceProvider.GetString("CERTNOTFOUND");
                return null;
            }

            error = string.Empty;
            X509Certificate2 temp = signedCms.SignerInfos.Count > 0 ? signedCms.SignerInfos[0].Certificate : null;

            signedCms = null;
            return temp;
        }

        public static string ChooseCertificateSerialNumber(bool isUserCert)
        {
            X509Store store = new X509Store(StoreName.My, !isUserCert ? StoreLocation.LocalMachine : StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                try
                {
                    X509Certificate2Collection xCol = store.Certificates;
                    // The dialog allows one choice; cancelling leaves the collection empty, so
                    // indexing it throws and the catch returns the NOTSET string instead.
                    X509Certificate2Collection collection = X509Certificate2UI.SelectFromCollection(xCol, ResourceProvider.GetString("CHOOSECERT"), ResourceProvider.GetString("CHOOSECERTEX"), X509SelectionFlag.SingleSelection);
                    return collection[0].SerialNumber;
                }
                catch
                {
                    return ResourceProvider.GetString("NOTSET");
                }
            }
            finally
            {
                store.Close();
            }
        }

        //  Маскировака (шифрование) строки
        public static string SecureString(string inputStr, bool isEncoding, out string error)
        {
            //  Конечная строка
            string result = string.Empty;
            error = string.Empty;

            // Each character's code is shifted by its position, added when encoding and subtracted
            // when decoding, so "abc" becomes "ace" and back again; a code pushed outside the
            // Int16 or char range throws and yields an empty result with the error set.
            try
            {
                //  Если строка пустая или не задана
                if (string.IsNullOrEmpty(inputStr))
                {
                    //  Возвращаем пустую строку
                    return "";
                }

                //  Увеличиваем коды символов исходной строки на индекс соответствующего символа
                for (int i = 0; i < Encoding.ASCII.GetBytes(inputStr).Length; i++)
                {
                    //  Добавляем (или вычитаем) индекс к коду соответствующей буквы
                    result += (isEncoding ? Convert.ToChar((Convert.ToInt16(inputStr[i]) + i)) : Convert.ToChar((Convert.ToInt16(inputStr[i]) - i))).ToString();
                }

                //  Возвращаем результат
                return result;
            }
            catch (Exception ex)
            {
                error = ex.Message.Replace("\r\n", "");
                return "";
            }
        }
    }
}
