namespace ibex4.utils.security
{
    /// <summary>
    /// Credentials class contains user name and password
    /// and domain name to the extent that these things are known.
    /// </summary>
    class Credentials
    {
        /// <summary>The principal's name </summary>
        public string userName;
        
        /// <summary>The principal's secret</summary>
        public string password;
        
        /// <summary>The principal's DNS domain</summary>
        public string domain;
    }
}
