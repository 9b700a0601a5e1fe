using System;
using System.Xml.Serialization;

namespace Fennorix.DataLayer.Storage
{
    /// <summary>
    /// Preferences for using Amazon S3 storage for storing object files.
    /// </summary>
    [Serializable]
    public class AwsS3StorageConfiguration
    {
        /// <summary>
        /// The access key for accessing Amazon S3. To get one, go to https://console.aws.amazon.com/iam/home?#security_credential.
        /// </summary>
        [XmlElement]
        public string AccessKeyId { get; set; }

        /// <summary>
        /// The secret access key for accessing Amazon S3. To get one, go to https://console.aws.amazon.com/iam/home?#security_credential.
        /// </summary>
        [XmlElement]
        public string SecretAccessKey { get; set; }
        /// <summary>
        /// The name of a bucket in Amazon S3 where object files are stored or new ones should be stored. Names are globally unique across Amazon S3. 
        /// </summary>
        [XmlElement]
        public string BucketName { get; set; }
        
        /// <summary>
        /// An S3 region that identifies a geographical location for a bucket.
        /// Accepted values: us-east-1, us-east-2, us-west-1, us-west-2, af-south-1, ap-east-1, ap-south-1, ap-northeast-3, ap-northeast-2, ap-southeast-1, ap-southeast-2, ap-northeast-1, ca-central-1, cn-north-1, cn-northwest-1, eu-central-1, eu-west-1, eu-west-2, eu-south-1, eu-west-3, eu-north-1, me-south-1, sa-east-1, us-gov-west-1, us-gov-east-1, us-iso-east-1
        /// </summary>
        [XmlElement]
        public string Region { get; set; }
    }
}
