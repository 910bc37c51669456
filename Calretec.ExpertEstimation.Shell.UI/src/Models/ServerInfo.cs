/*
 * An observable, validated model of one server entry. Name and Uri are serialized; online status,
 * response time, versions, download URL and details are runtime state marked XmlIgnore. Setters
 * raise change notifications only when the value actually changes, except AdditionalDetails, which
 * always notifies. Name and Uri also re-raise Error so that bound validation refreshes. Equality
 * and hashing use only Name and Uri, so runtime state never changes an entry's identity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

using Caliburn.Micro;

using Calretec.ExpertEstimation.Shell.Contracts.Attributes;
using Calretec.ExpertEstimation.Shell.Contracts.Extensions;

namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    [Serializable]
    public sealed class ServerInfo : PropertyChangedBase, IDataErrorInfo
    {
        /// <summary>
        /// The version strings start empty rather than null.
        /// </summary>
        private string _serverVersion = string.Empty;
        private string _clientVersion = string.Empty;
        private bool? _isOnline;
        private string _name;
        private string _uri;
        private long? _responseTimeInMs;
        private string _clientDownloadUrl;
        private IDictionary<string, string> _additionalDetails;
        private bool _hasClientVersion;

        public ServerInfo()
        {
        }

        public ServerInfo(string name, string uri)
        {
            Name = name;

            Uri = uri.Contains("net.tcp://")
                ? uri.Replace("net.tcp://", string.Empty)
                : uri;
        }

        [Required]
        public string Name
        {
            // A blank name falls back to Uri. Equals and GetHashCode read this effective name, not
            // the field.
            get => string.IsNullOrWhiteSpace(_name) ? Uri : _name;
            set
            {
                if (_name == value)
                {
                    return;
                }

                _name = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(Error));
            }
        }

        [Required]
        [IsValidServerUri]
        public string Uri
        {
            get => _uri;
            set
            {
                if (_uri == value)
                {
                    return;
                }

                _uri = value;
                NotifyOfPropertyChange();
                NotifyOfPropertyChange(nameof(Error));
            }
        }


        [XmlIgnore]
        public string UriWithTransport
        {
            get
            {
                var uri = Uri;
                if (uri?.IndexOf(':') == -1)
                {
                    uri = $"{uri}:{Constants.DefaultServerPort}";
                }

                return $"net.tcp://{uri}";
            }
        }

        [XmlIgnore]
        public bool? IsOnline
        {
            get => _isOnline;
            set
            {
                if (_isOnline == value)
                {
                    return;
                }

                _isOnline = value;
                NotifyOfPropertyChange(nameof(IsOnline));
            }
        }

        [XmlIgnore]
        public long? ResponseTimeInMs
        {
            get => _responseTimeInMs;
            set
            {
                if (_responseTimeInMs == value)
                {
                    return;
                }

                _responseTimeInMs = value;
                NotifyOfPropertyChange(nameof(ResponseTimeInMs));
            }
        }

        [XmlIgnore]
        public IDictionary<string, string> AdditionalDetails
        {
            get => _additionalDetails;
            set
            {
                _additionalDetails = value;
                NotifyOfPropertyChange(nameof(AdditionalDetails));
            }
        }

        /// <summary>
        /// IsValid, the IDataErrorInfo indexer and Error all rely on the Contracts validation
        /// extensions. Error joins every message with a newline.
        /// </summary>
        public bool IsValid() => this.Validate();

        public string this[string columnName] => this.ValidateProperty(columnName);

        public string Error => string.Join("\n", this.ValidateAndRetrieveResults());

        [XmlIgnore]
        public string ServerVersion
        {
            get => _serverVersion;
            set
            {
                if (_serverVersion == value)
                {
                    return;
                }

                _serverVersion = value;
                NotifyOfPropertyChange(nameof(ServerVersion));
            }
        }

        [XmlIgnore]
        public bool HasClientVersion
        {
            get => _hasClientVersion;
            set
            {
                if (_hasClientVersion == value)
                {
                    return;
                }

                _hasClientVersion = value;
                NotifyOfPropertyChange(nameof(HasClientVersion));
            }
        }

        [XmlIgnore]
        public string ClientVersion
        {
            get => _clientVersion;
            set
            {
                if (_clientVersion == value)
                {
                    return;
                }

                _clientVersion = value;
                NotifyOfPropertyChange(nameof(ClientVersion));
            }
        }

        [XmlIgnore]
        public string ClientDownloadUrl
        {
            get => _clientDownloadUrl;
            set
            {
                if (_clientDownloadUrl == value)
                {
                    return;
                }

                _clientDownloadUrl = value;
                NotifyOfPropertyChange(nameof(ClientDownloadUrl));
            }
        }

        /// <summary>
        /// Requires the exact same runtime type and then compares the effective Name and Uri
        /// ordinally, so "Host" and "host" are different servers.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj.GetType() == GetType() &&
                   Equals((ServerInfo)obj);
        }

        private bool Equals(ServerInfo other) =>
            string.Equals(Name, other.Name) &&
            string.Equals(Uri, other.Uri);

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the two string hashes with the multiplier 397. Unchecked lets the
                // multiplication wrap on overflow instead of throwing.
                return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ (Uri != null ? Uri.GetHashCode() : 0);
            }
        }
    }
}
