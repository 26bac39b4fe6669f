/*
 * Outcome of listing children: Success = 0, NoContainer = 1, InvalidDataElement = 2.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum EnumerationResult
    {
        Success,
        NoContainer,
        InvalidDataElement
    }
}
