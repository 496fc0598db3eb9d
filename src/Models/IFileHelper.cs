/*
 * Declares a per-platform hook that turns a file name into a local path.
 */
namespace GalroNor.Models
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
