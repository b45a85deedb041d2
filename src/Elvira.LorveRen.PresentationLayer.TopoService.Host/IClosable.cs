/*
 * CloseWindow calls Close through this when Cancel runs.
 */
namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Interface for all windows in this project.
    /// </summary>
    public interface IClosable
    {
        void Close();
    }
}
