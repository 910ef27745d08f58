/*
 * Wraps the certificate web-service client with failover across a list of service URLs. Each
 * public call tries the current client once. On any exception it asks resolveCryptService to
 * rebuild and probe a client, then retries the same call once, and a second failure goes to the
 * caller. setServiceUrlList must be called first with a non-empty array, since resolution indexes
 * that list.
 */
using System;
using CyroNia.common.Certif;

namespace CyroNia.common.crypt
{
    class CryptService
    {
        private CertifWsService cryptService = new CertifWsService();
        /// <summary>
        /// Static, so every instance shares the selected URL index, while the error count belongs
        /// to each instance.
        /// </summary>
        private static int cryptServiceId = 0;
        private int errorCount;
        private string[] serviceUrlList;


        public void setServiceUrlList(string[] serviceUrlList)
        {
            this.serviceUrlList = serviceUrlList;
            // Throws if the array is empty; resets failover state so the next resolution starts at
            // the first URL.
            cryptService.Url = serviceUrlList[0];
            cryptServiceId = 0;
            errorCount = 0;
        }

        private void resolveCryptService(bool error)
        {
            // Monitor locks are reentrant, so the recursive retry below re-enters this lock on the
            // same thread.
            lock (Crypt.syncRoot)
            {
                // Callers pass false, so the first probe re-tests the current URL; only failed
                // probes advance the index round-robin.
                if (error)
                {
                    cryptServiceId = (cryptServiceId + 1) % serviceUrlList.Length;
                    errorCount++;
                }
                else
                {
                    errorCount = 0;
                }

                try
                {
                    cryptService = new CertifWsService();
                    cryptService.Url = serviceUrlList[cryptServiceId];
                    // Probe request; if it succeeds, this URL stays selected for later calls.
                    cryptService.getCertificate(Crypt.getCrypt().keyset);
                }
                catch (Exception e)
                {
                    // Example with three URLs starting at index 0: probes go 0, 1, 2, 0, and after
                    // the fourth failure errorCount is 3, so CryptException is thrown.
                    if (errorCount < (serviceUrlList.Length))
                    {
                        resolveCryptService(true);
                    }
                    else
                    {
                        throw new CryptException("error connecting certif server", e);
                    }
                }
            }
        }

        public string getCertificate(string keyset)
        {
            try
            {
                return cryptService.getCertificate(keyset);
            }
            catch (Exception)
            {
                resolveCryptService(false);
                return cryptService.getCertificate(keyset);
            }
        }

        public CardData cryptFile(CardData data, cryptOperation operation)
        {
            try
            {
                return cryptService.cryptFile(data, operation, true);
            }
            catch (Exception)
            {
                resolveCryptService(false);
                return cryptService.cryptFile(data, operation, true);
            }
        }

        public CardData cryptFileOaep(CardData data, cryptOperation operation)
        {
            try
            {
                return cryptService.cryptFileOaep(data, operation, true);
            }
            catch (Exception)
            {
                resolveCryptService(false);
                return cryptService.cryptFileOaep(data, operation, true);
            }
        }

        public string recryptAst(string file)
        {
            try
            {
                return cryptService.recryptAst(file);
            }
            catch (Exception)
            {
                resolveCryptService(false);
                return cryptService.recryptAst(file);
            }
        }

        public CardData cryptCc(CardData data, cryptOperation operation)
        {
            try
            {
                return cryptService.cryptCc(data, operation, true);
            }
            catch (Exception)
            {
                resolveCryptService(false);
                return cryptService.cryptCc(data, operation, true);
            }
        }
    }

}
