// Stand-in for Windows folder security, compiled only off Windows, where Mono throws
// PlatformNotSupportedException. A folder's rules are its DACL as SDDL text, for example
// D:(A;OICI;FA;;;S-1-5-21-1721254763-462695806-1538882281-1101), kept in the folder's extended
// attribute user.elos.acl; a folder without it has no rules. A DACL protected from inheritance
// carries SDDL's P flag (D:P(...)). Rules are added, merged and removed as Windows does. Only the
// members that ELOS calls are here; the real System.Security.AccessControl types serve the rest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using Mono.Unix;
using Mono.Unix.Native;

namespace ELOS
{
    public static class Directory
    {
        public static bool Exists(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        public static DirectorySecurity GetAccessControl(string path)
        {
            return new DirectoryInfo(path).GetAccessControl();
        }
    }

    public class DirectoryInfo
    {
        const string Attribute = "user.elos.acl";
        readonly string path;

        public DirectoryInfo(string path)
        {
            this.path = path;
        }

        public DirectorySecurity GetAccessControl()
        {
            byte[] sddl;
            if (Syscall.getxattr(path, Attribute, out sddl) < 0)
            {
                Errno error = Stdlib.GetLastError();
                if (error != Errno.ENODATA)
                {
                    UnixMarshal.ThrowExceptionForError(error);
                }
                return new DirectorySecurity(null);
            }
            return new DirectorySecurity(new RawSecurityDescriptor(Encoding.UTF8.GetString(sddl)));
        }

        public void SetAccessControl(DirectorySecurity directorySecurity)
        {
            string sddl = directorySecurity.Descriptor().GetSddlForm(AccessControlSections.Access);
            if (Syscall.setxattr(path, Attribute, Encoding.UTF8.GetBytes(sddl)) < 0)
            {
                UnixMarshal.ThrowExceptionForLastError();
            }
        }
    }

    public class DirectorySecurity
    {
        /// <summary>
        /// The folder's entries in order: the explicit ones, then the inherited ones.
        /// </summary>
        readonly List<CommonAce> entries = new List<CommonAce>();
        bool isProtected;

        internal DirectorySecurity(RawSecurityDescriptor descriptor)
        {
            if (descriptor != null)
            {
                // Explicit entries stand before inherited ones; the order within each stays.
                entries.AddRange(descriptor.DiscretionaryAcl.Cast<CommonAce>().OrderBy(entry => entry.IsInherited));
                isProtected = (descriptor.ControlFlags & ControlFlags.DiscretionaryAclProtected) != 0;
            }
        }

        internal RawSecurityDescriptor Descriptor()
        {
            RawAcl acl = new RawAcl(GenericAcl.AclRevision, entries.Count);
            foreach (CommonAce entry in entries)
            {
                acl.InsertAce(acl.Count, entry);
            }
            ControlFlags flags = ControlFlags.DiscretionaryAclPresent | (isProtected ? ControlFlags.DiscretionaryAclProtected : ControlFlags.None);
            return new RawSecurityDescriptor(flags, null, null, null, acl);
        }

        /// <summary>
        /// Protects the rules from inheritance, or lets them inherit again. Protecting drops the
        /// inherited entries, or with preserveInheritance keeps them as explicit ones.
        /// </summary>
        public void SetAccessRuleProtection(bool isProtected, bool preserveInheritance)
        {
            this.isProtected = isProtected;
            if (isProtected && preserveInheritance)
            {
                entries.ForEach(entry => entry.AceFlags &= ~AceFlags.Inherited);
            }
            else if (isProtected)
            {
                entries.RemoveAll(entry => entry.IsInherited);
            }
        }

        public AuthorizationRuleCollection GetAccessRules(bool includeExplicit, bool includeInherited, Type targetType)
        {
            System.Security.AccessControl.DirectorySecurity factory = new System.Security.AccessControl.DirectorySecurity();
            AuthorizationRuleCollection rules = new AuthorizationRuleCollection();
            foreach (CommonAce entry in entries)
            {
                if (entry.IsInherited ? includeInherited : includeExplicit)
                {
                    rules.AddRule(factory.AccessRuleFactory(entry.SecurityIdentifier, entry.AccessMask, entry.IsInherited, entry.InheritanceFlags, entry.PropagationFlags, Type(entry.AceQualifier)));
                }
            }
            return rules;
        }

        /// <summary>
        /// Adds an explicit rule. An Allow rule gets Synchronize added to its rights, and a rule for
        /// the SID, type and rights of an explicit entry already there is merged into it.
        /// </summary>
        public void AddAccessRule(FileSystemAccessRule rule)
        {
            if (rule.InheritanceFlags == InheritanceFlags.None && rule.PropagationFlags != PropagationFlags.None)
            {
                throw new ArgumentException("Propagation flags need inheritance flags.", "rule");
            }
            CommonAce added = Entry(rule);
            foreach (CommonAce entry in entries)
            {
                if (!entry.IsInherited && Same(entry, added))
                {
                    // Inheritance is combined; InheritOnly and NoPropagateInherit stay only where
                    // both entries had them.
                    AceFlags inheritance = (entry.AceFlags | added.AceFlags) & (AceFlags.ObjectInherit | AceFlags.ContainerInherit);
                    AceFlags propagation = entry.AceFlags & added.AceFlags & (AceFlags.InheritOnly | AceFlags.NoPropagateInherit);
                    entry.AceFlags = inheritance | propagation;
                    return;
                }
            }
            int firstInherited = entries.FindIndex(entry => entry.IsInherited);
            entries.Insert(firstInherited < 0 ? entries.Count : firstInherited, added);
        }

        /// <summary>
        /// Takes away the explicit entry that matches the rule; inherited entries stay.
        /// </summary>
        public bool RemoveAccessRule(FileSystemAccessRule rule)
        {
            CommonAce removed = Entry(rule);
            return entries.RemoveAll(entry => !entry.IsInherited && Same(entry, removed) && entry.AceFlags == removed.AceFlags) > 0;
        }

        static CommonAce Entry(FileSystemAccessRule rule)
        {
            int rights = (int)rule.FileSystemRights;
            if (rule.AccessControlType == AccessControlType.Allow)
            {
                rights |= (int)FileSystemRights.Synchronize;
            }
            AceFlags flags = AceFlags.None;
            if ((rule.InheritanceFlags & InheritanceFlags.ObjectInherit) != 0) flags |= AceFlags.ObjectInherit;
            if ((rule.InheritanceFlags & InheritanceFlags.ContainerInherit) != 0) flags |= AceFlags.ContainerInherit;
            if ((rule.PropagationFlags & PropagationFlags.InheritOnly) != 0) flags |= AceFlags.InheritOnly;
            if ((rule.PropagationFlags & PropagationFlags.NoPropagateInherit) != 0) flags |= AceFlags.NoPropagateInherit;
            AceQualifier qualifier = rule.AccessControlType == AccessControlType.Allow ? AceQualifier.AccessAllowed : AceQualifier.AccessDenied;
            return new CommonAce(flags, qualifier, rights, (SecurityIdentifier)rule.IdentityReference.Translate(typeof(SecurityIdentifier)), false, null);
        }

        static bool Same(CommonAce a, CommonAce b)
        {
            return a.SecurityIdentifier == b.SecurityIdentifier && a.AceQualifier == b.AceQualifier && a.AccessMask == b.AccessMask;
        }

        static AccessControlType Type(AceQualifier qualifier)
        {
            return qualifier == AceQualifier.AccessAllowed ? AccessControlType.Allow : AccessControlType.Deny;
        }
    }
}
