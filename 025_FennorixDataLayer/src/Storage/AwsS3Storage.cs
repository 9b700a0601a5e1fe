/*
 * Stores flow attachments as objects in one S3 bucket, with each key built from the tenant, flow,
 * attachment and version number. Each version has its own key, and a checkout is a copy of a
 * version kept at a key beneath it, which CheckOut creates, CheckIn folds back and UndoCheckOut
 * drops. GenerateVersion and RollBack move the attachment's AttachVersion up or down, and every
 * key the other methods compute follows that number. Content passes between byte arrays on the
 * attachment and S3 object streams.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using Fennorix.BusinessLayer.Flows;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Fennorix.DataLayer.Storage {
    public class AwsS3Storage : IStorage {
        private readonly AmazonS3Client m_client;
        private readonly string m_bucketName;
        /// <summary>
        /// First segment of every key, so each tenant's objects sit under their own prefix in the
        /// shared bucket.
        /// </summary>
        private readonly Guid m_tenantId;

        public AwsS3Storage(
            AwsS3StorageConfiguration configuration,
            Guid tenantId) {

            // The client uses the configured key pair and the region looked up by its system name.
            m_client = new AmazonS3Client(
                configuration.AccessKeyId,
                configuration.SecretAccessKey,
                RegionEndpoint.GetBySystemName(configuration.Region));
            m_bucketName = configuration.BucketName;
            m_tenantId = tenantId;
        }

        /// <summary>
        /// Writes the whole Content array as the object at the current version's key, replacing any
        /// object already there.
        /// </summary>
        public async Task Add(FlowAttachment flowAttachment) {
            // The stream is disposed only after the awaited upload finishes, so it stays readable
            // for the whole request.
            using (var stream = new MemoryStream(flowAttachment.Content)) {

                await m_client.PutObjectAsync(new PutObjectRequest {
                    BucketName = m_bucketName,
                    Key = PathVersion(flowAttachment),
                    InputStream = stream
                });
            }
        }

        /// <summary>
        /// Overwrites the current version with the checkout, then deletes the checkout; copying
        /// first keeps the checkout in place if the copy throws.
        /// </summary>
        public void CheckIn(FlowAttachment flowAttachment) {

            m_client.CopyObject(new CopyObjectRequest {
                SourceBucket = m_bucketName,
                SourceKey = PathOut(flowAttachment),
                DestinationBucket = m_bucketName,
                DestinationKey = PathVersion(flowAttachment)
            });

            m_client.DeleteObject(new DeleteObjectRequest {
                BucketName = m_bucketName,
                Key = PathOut(flowAttachment)
            });
        }

        /// <summary>
        /// Copies the current version to its checkout key, leaving the version itself unchanged.
        /// </summary>
        public void CheckOut(FlowAttachment flowAttachment) {

            m_client.CopyObject(new CopyObjectRequest {
                SourceBucket = m_bucketName,
                SourceKey = PathVersion(flowAttachment),
                DestinationBucket = m_bucketName,
                DestinationKey = PathOut(flowAttachment)
            });
        }

        /// <summary>
        /// Removes every object whose key begins with the attachment's base path: all versions and
        /// their checkouts.
        /// </summary>
        public async Task Delete(FlowAttachment flowAttachment) {

            // The prefix has no version segment, so the listing covers every version key and every
            // checkout key of this attachment.
            var objectList = await m_client.ListObjectsV2Async(new ListObjectsV2Request {
                BucketName = m_bucketName,
                Prefix = Path(flowAttachment)
            });

            await m_client.DeleteObjectsAsync(new DeleteObjectsRequest {
                BucketName = m_bucketName,
                Objects = objectList.S3Objects.Select(_ => new KeyVersion { Key = _.Key }).ToList()
            });
        }

        public async Task Fill(FlowAttachment flowAttachment) {

            var response = await m_client.GetObjectAsync(new GetObjectRequest {
                BucketName = m_bucketName,
                Key = PathVersion(flowAttachment)
            });

            // The size comes from the response's content length, and the body is then read
            // completely into Content.
            flowAttachment.ContentSize = response.ContentLength;
            flowAttachment.Content = await ReadFullyAsync(response.ResponseStream);
        }

        /// <summary>
        /// Synchronous counterpart of Fill that reads the checkout key into the checkout fields.
        /// </summary>
        public void FillCheckOut(FlowAttachment flowAttachment) {

            var response = m_client.GetObject(new GetObjectRequest {
                BucketName = m_bucketName,
                Key = PathOut(flowAttachment)
            });

            flowAttachment.CheckoutContentSize = response.ContentLength;
            flowAttachment.CheckoutContent = ReadFully(response.ResponseStream);
        }

        /// <summary>
        /// With AttachVersion 3, this copies version/3 to version/4, moves version/3/checkout/ to
        /// version/4/checkout/ if it exists, and sets AttachVersion to 4; version/3 is kept, which
        /// lets RollBack return to it.
        /// </summary>
        public async Task GenerateVersion(FlowAttachment flowAttachment) {

            await m_client.CopyObjectAsync(new CopyObjectRequest {
                SourceBucket = m_bucketName,
                SourceKey = PathVersion(flowAttachment),
                DestinationBucket = m_bucketName,
                DestinationKey = Path(
                    flowAttachment.Flow.Id,
                    flowAttachment.Id,
                    flowAttachment.AttachVersion + 1)
            });

            // When no checkout exists, the copy throws NotFound and is caught so the version still
            // advances; the delete follows the copy, so it is skipped in that case.
            try {
                await m_client.CopyObjectAsync(new CopyObjectRequest {
                    SourceBucket = m_bucketName,
                    SourceKey = PathOut(flowAttachment),
                    DestinationBucket = m_bucketName,
                    DestinationKey = PathOut(
                        flowAttachment.Flow.Id,
                        flowAttachment.Id,
                        flowAttachment.AttachVersion + 1)
                });

                await m_client.DeleteObjectAsync(new DeleteObjectRequest {
                    BucketName = m_bucketName,
                    Key = PathOut(flowAttachment)
                });
            }
            catch (AmazonS3Exception e) when (e.StatusCode == HttpStatusCode.NotFound) {
                // nothing to do
            }

            // Incremented last, so every path built above still resolved the old version's keys.
            flowAttachment.AttachVersion++;
        }

        /// <summary>
        /// Deletes only the checkout, discarding checked-out edits while the version stays as it
        /// was.
        /// </summary>
        public void UndoCheckOut(FlowAttachment flowAttachment) {

            m_client.DeleteObject(new DeleteObjectRequest {
                BucketName = m_bucketName,
                Key = PathOut(flowAttachment)
            });
        }

        /// <summary>
        /// Undoes GenerateVersion: drops the current version, the one before becomes current.
        /// </summary>
        public async Task RollBack(FlowAttachment flowAttachment) {

            // The delete runs before the decrement so the key still names the newest version; with
            // AttachVersion 4, version/4 is removed and 3 becomes current.
            await m_client.DeleteObjectAsync(new DeleteObjectRequest {
                BucketName = m_bucketName,
                Key = PathVersion(flowAttachment)
            });
            flowAttachment.AttachVersion--;
        }

        /// <summary>
        /// Same write as Add: replaces the object at the current version's key with Content.
        /// </summary>
        public async Task Update(FlowAttachment flowAttachment) {
            using (var stream = new MemoryStream(flowAttachment.Content)) {

                await m_client.PutObjectAsync(new PutObjectRequest {
                    BucketName = m_bucketName,
                    Key = PathVersion(flowAttachment),
                    InputStream = stream
                });
            }
        }

        /// <summary>
        /// Writes CheckoutContent to the checkout key of the current version.
        /// </summary>
        public async Task UpdateCheckOut(FlowAttachment flowAttachment) {
            using (var stream = new MemoryStream(flowAttachment.CheckoutContent)) {

                await m_client.PutObjectAsync(new PutObjectRequest {
                    BucketName = m_bucketName,
                    Key = PathOut(flowAttachment),
                    InputStream = stream
                });
            }
        }

        #region Utility

        /// <summary>
        /// Base key of an attachment, shared as a prefix by all its version and checkout keys.
        /// </summary>
        private string Path(FlowAttachment flowAttachment) {
            return Path(flowAttachment.Flow.Id, flowAttachment.Id);
        }

        private string Path(Guid flowId, Guid attachmentId) {
            return $"S3://{m_tenantId}/{flowId}/{attachmentId}";
        }

        private string PathVersion(FlowAttachment flowAttachment) {
            return Path(flowAttachment.Flow.Id, flowAttachment.Id, flowAttachment.AttachVersion);
        }

        private string Path(Guid flowId, Guid attachmentId, int version) {
            return $@"{Path(flowId, attachmentId)}/version/{version}";
        }

        private string PathOut(FlowAttachment flowAttachment) {
            return PathOut(flowAttachment.Flow.Id, flowAttachment.Id, flowAttachment.AttachVersion);
        }

        private string PathOut(Guid flowId, Guid attachmentId, int version) {
            return $@"{Path(flowId, attachmentId, version)}/checkout/";
        }

        /// <summary>
        /// Sizes the buffer from the stream's Length and loops because one Read may return fewer
        /// bytes than requested; the input is disposed here, so callers pass ownership of the
        /// response stream.
        /// </summary>
        private byte[] ReadFully(Stream input) {
            var length = (int)input.Length;
            var result = new byte[length];
            using (input) {
                int readLength = 0;
                while (readLength < length) {
                    readLength += input.Read(result, readLength, length - readLength);
                }
            };

            return result;
        }

        /// <summary>
        /// Async twin of ReadFully used by Fill, with the same sizing, loop and disposal.
        /// </summary>
        private async Task<byte[]> ReadFullyAsync(Stream input) {
            var length = (int)input.Length;
            var result = new byte[length];
            using (input) {
                int readLength = 0;
                while (readLength < length) {
                    readLength += await input.ReadAsync(result, readLength, length - readLength);
                }
            };

            return result;
        }

        #endregion Utility
    }
}
