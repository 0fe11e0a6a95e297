using System;
using System.Collections.Generic;
using Telvilor.SiteKeeper.DB.Exceptions;


namespace Telvilor.SiteKeeper.DB.Interfaces
{
    /// <summary>
    /// Stores and checks device passwords, keyed by device IP, and the single administrator
    /// password.
    /// </summary>
    public interface IPasswordManager
    {

        /// <summary>
        /// Set device password only if client admin.
        /// </summary>
        /// <param name="ip">Device IP</param>
        /// <param name="password">User password</param>
        /// <exception cref="SystemException">If device IP is invalid</exception>
        /// <exception cref="DBManagerException"> Something went wrong, see inner exception</exception>
        void SetDevicePassword(string ip, string password);

        /// <summary>
        /// Set administrator password
        /// </summary>
        /// <param name="newPassword">Administrator password</param>
        /// <exception cref="DBManagerException">Something went wrong, see inner exception</exception>
        void SetAdminPassword(string newPassword);

        /// <summary>
        /// Get all devices passwords. 
        /// </summary>
        /// <exception cref="DBManagerException">Something went wrong, see inner exception</exception>
        /// <returns>Key - device IP, value - password</returns>
        Dictionary<string,string> GetDevicePasswords(List<string> ips);
        
        /// <summary>
        /// Get the device password. 
        /// </summary>
        /// <exception cref="DBManagerException">Something went wrong, see inner exception</exception>
        /// <returns> Password</returns>
        string GetDevicePassword(string ip);

        
        /// <summary>
        /// Get administrator password. Only authentificated users are allowed to request 
        /// administrator password
        /// </summary>
        /// <returns>Administrator password</returns>
        string GetAdminPassword();

        /// <summary>
        /// Login. Only administrators are allowed to log in
        /// </summary>
        /// <param name="login">Administrator login</param>
        /// <param name="password">Administrator password</param>
        /// <exception cref="SystemException">If login is not "administrator"</exception>
        /// <exception cref="DBManagerException">Something went wrong, see inner exception</exception>
        /// <returns>True if login successful, False otherwise</returns>
        bool AdminLogin(string login, string password);
    }
}
