#!/usr/bin/env python3
# Builds ChtToChs.txt and ChsToCht.txt (read by Resources.VisitPredicate / UpdatePredicate) from
# OpenCC's dictionaries in Debian's libopencc-data, dumped with opencc_dict (package opencc).
# Lines are "key<TAB>value", first OpenCC candidate only. A phrase is kept only where converting
# it by longest match over the characters and the shorter kept phrases gives another result.
import os, subprocess, tempfile

def load(name):
    out = os.path.join(tempfile.mkdtemp(), name + ".txt")
    subprocess.run(["opencc_dict", "-i", "/usr/share/opencc/%s.ocd2" % name, "-o", out, "-f", "ocd2", "-t", "text"], check=True)
    with open(out, encoding="utf-8") as f:
        return dict((k, v.split(" ")[0]) for k, v in (l.rstrip("\n").split("\t", 1) for l in f if "\t" in l))

def convert(s, table, longest):
    res, i = [], 0
    while i < len(s):
        n = next((n for n in range(min(longest, len(s) - i), 0, -1) if s[i:i + n] in table), 0)
        res.append(table[s[i:i + n]] if n else s[i])
        i += n or 1
    return "".join(res)

def build(chars, phrases, path):
    table = dict((k, v) for k, v in load(chars).items() if k != v)
    longest = 1
    for k, v in sorted(load(phrases).items(), key=lambda kv: (len(kv[0]), kv[0])):
        if convert(k, table, longest) != v:
            table[k] = v
            longest = max(longest, len(k))
    with open(path, "w", encoding="utf-8", newline="\n") as f:
        f.writelines("%s\t%s\n" % kv for kv in sorted(table.items(), key=lambda kv: (len(kv[0]), kv[0])))

here = os.path.dirname(os.path.abspath(__file__))
build("TSCharacters", "TSPhrases", os.path.join(here, "ChtToChs.txt"))
build("STCharacters", "STPhrases", os.path.join(here, "ChsToCht.txt"))
