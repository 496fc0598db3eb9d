using System;
using System.IO;
using GalroNor.Data;
using GalroNor.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileHelper))]
namespace GalroNor.Data
{
    /// <summary>
    /// Keeps the database file in the user's local application-data folder, made when missing.
    /// </summary>
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), filename);
        }
    }
}
