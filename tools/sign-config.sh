#!/usr/bin/env bash
# Signs a configuration file in place (enveloped XML signature, RSA) with the private key in
# tools/keys/system-key.xml, whose public half stands in the system configuration's
# SystemPublicKey section. Usage: tools/sign-config.sh FILE
set -euo pipefail
file="$(realpath "$1")"
key="$(dirname "$0")/keys/system-key.xml"
csharp -r:System.Security.dll -r:System.Xml.dll >/dev/null <<CS
using System.Security.Cryptography; using System.Security.Cryptography.Xml; using System.Xml;
var rsa = RSA.Create(); rsa.FromXmlString(System.IO.File.ReadAllText("$key"));
var doc = new XmlDocument(); doc.Load("$file");
foreach (XmlNode old in doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)) old.ParentNode.RemoveChild(old);
var signed = new SignedXml(doc) { SigningKey = rsa };
var reference = new Reference(""); reference.AddTransform(new XmlDsigEnvelopedSignatureTransform()); signed.AddReference(reference);
signed.ComputeSignature(); doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true)); doc.Save("$file");
CS
