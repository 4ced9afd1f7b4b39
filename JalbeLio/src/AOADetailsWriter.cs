/*
 * Stores a user name, password, dealership id, user mode and flag as one encrypted string in the
 * application's saved settings, and reads them back. Writing joins the values with 'ñ', encrypts
 * them through CipherAlgo and saves the settings. Reading decrypts and splits that string. Both
 * methods use the same cipher fields, so only text written with these values decrypts.
 */
using JalbeLio.Properties;
using log4net;

using System;


namespace JalbeLio
{
    class AOADetailsWriter
    {
        #region Properties

        string cipherText;
        string plainText = "";
        string passPhrase = "PASSPHRASE_PLACEHOLDER";		
        string saltValue = "SALT_PLACEHOLDER";		
        string hashAlgorithm = "SHA1";
        int passwordIterations = 5;
        string initVector = "IV_PLACEHOLDER16"; // must be 16 bytes
        int keySize = 256; 

        static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(AOADetailsWriter));

        #endregion Properties

        #region Methods

        /// <summary>
        /// The join gives "añbñ1ñxñTrue" for "a", "b", "1", "x", true, so a value containing 'ñ'
        /// yields extra parts on read.
        /// </summary>
        public void WriteEncryptedText(string Un, string pwd, string dealershipId, string usermode, bool dlrSecuredDefaultFlag)
        {
            try
            {
                
               // New Code To do The AES
                plainText = Un + "ñ" + pwd + "ñ" + dealershipId + "ñ" + usermode + "ñ" + Convert.ToString(dlrSecuredDefaultFlag);

                JalbeLio.Properties.Settings.Default.AOAConnInfo = CipherAlgo.Encrypt(plainText, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
                // Without Save the new value lives only in memory for this run.
                Properties.Settings.Default.Save();
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers get no signal that nothing was
                // stored.
                s_log.Error("AOADetailWriter.cs --> WriteEncryptedText method : problem with write error log on application folder", ex);
            }

        }

        public string[] GetDecryptedText()
        {
            try
            {
                // New Code To do The AES
                string currentVersion = JalbeLio.Properties.Settings.Default.ApplicationVersion;
                cipherText = JalbeLio.Properties.Settings.Default.AOAConnInfo;

                plainText = CipherAlgo.Decrypt(cipherText, passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
                // The parts come back in write order: user name, password, dealership id, user
                // mode, flag text.
                return plainText.Split('ñ');
            }
            catch (Exception)
            {
                // Any failure, including empty or unreadable stored text, returns null, so callers
                // must check for it.
                s_log.DebugFormat("Could not read connection settings."); return null;
            }

        }

        #endregion Methods

    }
}
