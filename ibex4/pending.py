#!/usr/bin/env python3
"""Rewrites pending.props: the library's files that don't compile yet.

Builds with every file, puts each file that has an error on the list, and builds again
without the listed files until the build passes. Run from anywhere: python3 ibex4/pending.py
"""
import os, re, subprocess, sys

here = os.path.dirname(os.path.abspath(__file__))
props = os.path.join(here, "pending.props")

def write(files):
    items = "".join('    <Compile Remove="%s" />\n' % f for f in sorted(files))
    with open(props, "w") as h:
        h.write("<Project>\n  <!-- Files that don't compile yet: written by pending.py -->\n"
                "  <ItemGroup>\n%s  </ItemGroup>\n</Project>\n" % items)

def errors():
    out = subprocess.run(["dotnet", "build", "--no-restore", "-p:IntermediateOutputPath=obj/pending/",
                          "-p:OutputPath=bin/pending/"], cwd=here, capture_output=True, text=True).stdout
    files = set()
    for line in out.splitlines():
        m = re.match(r"\s*(/\S+?\.cs)\(\d+,\d+\): error ", line)
        if m:
            files.add(os.path.relpath(m.group(1), here))
        elif ": error " in line:
            print(line); sys.exit(1)
    return files

subprocess.run(["dotnet", "restore"], cwd=here, capture_output=True)
pending = set()
write(pending)
while True:
    new = errors() - pending
    if not new:
        break
    pending |= new
    write(pending)
    print("pending: %d files" % len(pending))
