namespace Qframework.Common
{

    /*===================================================
         *配置示例：
         
        <add key="Redis" value="server:ip地址:端口号,allowAdmin=true,encrypted=true,password=密码,timeout=5000,ssl=false"/>
         ===================================================*/
    /// <summary>
    /// Redis配置
    /// </summary>
    public class RedisConfiguration
    {
        /// <summary>
        /// Redis数据库连接串，如：127.0.0.1:6379
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// Encrypted=True，开启加密，Encrypted=False 选项禁用加密
        /// </summary>
        public string Encrypted { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 超时时间
        /// </summary>
        public string Timeout { get; set; }

        /// <summary>
        /// ssl安全，认证由客户端来发起，认证ssl服务器的过程，验证证书， 如果服务器要验证客户端就是双向认证。
        /// </summary>
        public string EnableSsl { get; set; }
    }
}
