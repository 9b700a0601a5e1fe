using System.Xml;

namespace Qframework.BackEnd.Pipeline.Interfaces
{
    /// <summary>
    /// Defines the initialization method that should be invoked once the handler had been instantiated
    /// </summary>
    public interface IPipeline
    {
        /// <summary>
        /// <remarks>
        /// This method should be invoked from the ISingletonBuilder implemmentation class as the single return from every call to the 
        /// GetInstance method in order to prevent multiple initialization calls to a single instance, and the ignored execution of 
        /// other calls by lack of initialization
        /// </remarks>
        /// </summary>
        /// <param name="generalConfigInfo">The configuration XmlNode object with this instance configuration content</param>
        void Initialize(XmlNode generalConfigInfo);
    }
}
