#!/usr/bin/env python3
"""Writes build/Resources.props: one empty resource set (build/empty.resources) for every manifest
resource name the code asks a ResourceManager for, since the checkout has no .resx files.
  new ComponentResourceManager(typeof(X)) / new ResourceManager(typeof(X)) -> "<namespace of X>.<name of X>.resources"
      (the runtime leaves out the outer class of a nested type)
  new ResourceManager("Name", ...)                                        -> "Name.resources"
An empty set makes GetObject/GetString return null (no icon, no image) instead of throwing
MissingManifestResourceException. Run: python3 build/resources.py [--list]   (--list prints each name and the files that ask for it)"""
import glob, os, re, sys
from xml.sax.saxutils import quoteattr

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))

def blank(text):
    """Comments, strings and chars replaced by spaces (same length, newlines kept)."""
    out, i, n = [], 0, len(text)
    tok = re.compile(r'//[^\n]*|/\*.*?\*/|@"(?:[^"]|"")*"|\$@"(?:[^"]|"")*"|@\$"(?:[^"]|"")*"|\$?"(?:[^"\\\n]|\\.)*"|\'(?:[^\'\\\n]|\\.)*\'', re.S)
    for m in tok.finditer(text):
        out.append(text[i:m.start()])
        out.append(re.sub(r'[^\n]', ' ', m.group()))
        i = m.end()
    out.append(text[i:])
    return ''.join(out)

DECL = re.compile(r'\bnamespace\s+([\w.]+)\s*([{;])|\b(?:class|struct|interface|enum)\s+(\w+)|[{};]')
USE = re.compile(r'^\s*using\s+([\w.]+)\s*;', re.M)
MAKE = re.compile(r'new\s+(?:global::)?(?:System\.(?:ComponentModel|Resources)\.)?(?:Component)?ResourceManager\s*\(\s*'
                  r'(?:typeof\s*\(\s*(?:global::)?([\w.]+)\s*\)|"([^"]*)")')

def scan(text):
    """Yields (kind, pos, value) for declarations: ('type', pos, (ns, chain)) and the scope at each position."""
    clean = blank(text)
    types, scopes = [], []          # scopes: (start, end, ns, chain)
    stack, pending, filens = [], None, ''
    def cur():
        ns = '.'.join([filens] * bool(filens) + [v for k, v in stack if k == 'ns'])
        return ns, [v for k, v in stack if k == 'type']
    for m in DECL.finditer(clean):
        if m.group(1):
            if m.group(2) == ';':
                filens = m.group(1)
            else:
                stack.append(('ns', m.group(1)))
            pending = None
        elif m.group(3):
            pending = m.group(3)
        elif m.group() == '{':
            if pending:
                ns, chain = cur()
                types.append((ns, chain + [pending]))
                stack.append(('type', pending))
                scopes.append((m.start(), ns, chain + [pending]))
                pending = None
            else:
                stack.append(('block', None))
        elif m.group() == '}':
            if stack:
                k, v = stack.pop()
                if k == 'type':
                    ns, chain = cur()
                    scopes.append((m.start(), ns, chain))
        else:
            pending = None
    return clean, types, scopes

def scope_at(scopes, pos, filens_default):
    ns, chain = filens_default
    for p, n, c in scopes:
        if p > pos:
            break
        ns, chain = n, c
    return ns, chain

def main():
    files = sorted(glob.glob(os.path.join(ROOT, '0*', '**', '*.cs'), recursive=True))
    known = {}                       # dotted full name (nested with '.') -> manifest name
    parsed = []
    for f in files:
        text = open(f, encoding='utf-8-sig', errors='replace').read()
        clean, types, scopes = scan(text)
        for ns, chain in types:
            known['.'.join([ns] * bool(ns) + chain)] = '.'.join([ns] * bool(ns) + [chain[-1]])
        if 'ResourceManager' in text:
            parsed.append((f, text, clean, scopes))
    resx = {os.path.splitext(os.path.basename(p))[0] for p in glob.glob(os.path.join(ROOT, '0*', '**', '*.resx'), recursive=True)}
    names, unresolved = {}, []
    for f, text, clean, scopes in parsed:
        usings = USE.findall(clean)
        for m in MAKE.finditer(text):
            if clean[m.start()] != 'n':          # inside a comment or string
                continue
            rel = os.path.relpath(f, ROOT)
            if m.group(2) is not None:
                name = m.group(2)
            else:
                t = m.group(1)
                ns, chain = scope_at(scopes, m.start(), ('', []))
                cands = [ '.'.join([ns] * bool(ns) + chain[:i] + [t]) for i in range(len(chain), 0, -1) ]
                parts = ns.split('.') if ns else []
                cands += ['.'.join(parts[:i] + [t]) for i in range(len(parts), -1, -1)]
                cands += [u + '.' + t for u in usings]
                name = next((known[c] for c in cands if c in known), None)
                if name is None:
                    name = '.'.join([ns] * bool(ns) + [t.split('.')[-1]])
                    unresolved.append('%s: typeof(%s) -> %s' % (rel, t, name))
                if name.split('.')[-1] in resx:
                    continue
            names.setdefault(name + '.resources', []).append(rel)
    lines = ['<Project>',
             '  <!-- Written by build/resources.py: the code has no .resx files; each name the code asks a ResourceManager for',
             '       gets an empty resource set, so GetObject/GetString return null (no icon/image) instead of throwing. -->',
             '  <ItemGroup>']
    for n in sorted(names, key=str.lower):
        lines.append('    <EmbeddedResource Include="$(MSBuildThisFileDirectory)empty.resources" LogicalName=%s WithCulture="false" Type="Non-Resx" />' % quoteattr(n))
    lines += ['  </ItemGroup>', '</Project>', '']
    open(os.path.join(ROOT, 'build', 'Resources.props'), 'w').write('\n'.join(lines))
    if '--list' in sys.argv:
        for n in sorted(names, key=str.lower):
            print('%s\t%s' % (n, ' '.join(sorted(set(names[n])))))
    for u in unresolved:
        print('unresolved (namespace of the file used):', u, file=sys.stderr)
    print('%d resource names written to build/Resources.props' % len(names))

if __name__ == '__main__':
    main()
