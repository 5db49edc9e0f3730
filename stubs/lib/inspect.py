# Stand-in for the parts of Python's inspect module that the editor calls; IronPython's standard
# library is not served here. Written for this project: kind tests, source lookup, signature, doc.
import sys

_function_type = type(lambda: 0)
_builtin_type = type(len)
_module_type = type(sys)


class _Probe(object):
    def method(self):
        pass

_method_type = type(_Probe().method)


def ismodule(obj):
    return isinstance(obj, _module_type)


def isclass(obj):
    return isinstance(obj, type)


def isfunction(obj):
    return isinstance(obj, _function_type)


def ismethod(obj):
    return isinstance(obj, _method_type)


def isbuiltin(obj):
    return isinstance(obj, _builtin_type)


def _unwrap(obj):
    if ismethod(obj):
        return obj.__func__
    return obj


def getsourcefile(obj):
    """File of a module, class, function or method; TypeError for other objects."""
    obj = _unwrap(obj)
    if ismodule(obj):
        filename = getattr(obj, '__file__', None)
    elif isclass(obj):
        filename = getattr(sys.modules.get(obj.__module__), '__file__', None)
    elif isfunction(obj):
        filename = obj.__code__.co_filename
    else:
        filename = None
    if not filename:
        raise TypeError('no source file for %r' % (obj,))
    return filename


def _indent(line):
    return len(line) - len(line.lstrip())


def getsource(obj):
    """Source text of a module, or of a class's, function's or method's block."""
    obj = _unwrap(obj)
    # Binary read: text mode needs the encodings package, which is not here. As in text mode,
    # a leading BOM goes and lines end in '\n' only.
    with open(getsourcefile(obj), 'rb') as f:
        lines = f.read().decode('utf-8-sig').replace('\r\n', '\n').replace('\r', '\n').splitlines(True)
    if ismodule(obj):
        return ''.join(lines)
    if isfunction(obj):
        start = obj.__code__.co_firstlineno - 1
        while start < len(lines) and lines[start].lstrip().startswith('@'):
            start += 1
    else:
        prefix = 'class ' + obj.__name__
        start = 0
        while start < len(lines) and not (lines[start].lstrip().startswith(prefix)
                                          and lines[start].lstrip()[len(prefix):][:1] in ('(', ':', ' ')):
            start += 1
        if start == len(lines):
            raise IOError('could not find class definition')
    end = start + 1
    while end < len(lines) and (not lines[end].strip() or _indent(lines[end]) > _indent(lines[start])):
        end += 1
    while end - 1 > start and not lines[end - 1].strip():
        end -= 1
    return ''.join(lines[start:end])


class Signature(object):
    def __init__(self, parameters):
        self.parameters = parameters

    def __str__(self):
        return '(' + ', '.join(self.parameters) + ')'


def signature(obj):
    """Parameters of a Python function, method or class (its __init__), self left out."""
    skip = 0
    if isclass(obj):
        obj = getattr(obj, '__init__', None)
        skip = 1
    if ismethod(obj):
        obj = obj.__func__
        skip = 1
    if not isfunction(obj):
        raise ValueError('no signature found for %r' % (obj,))
    code = obj.__code__
    names = list(code.co_varnames)
    count = code.co_argcount
    kwcount = getattr(code, 'co_kwonlyargcount', 0)
    defaults = obj.__defaults__ or ()
    kwdefaults = obj.__kwdefaults__ or {}
    parameters = []
    for i in range(count):
        text = names[i]
        if i >= count - len(defaults):
            text += '=' + repr(defaults[i - count + len(defaults)])
        parameters.append(text)
    position = count + kwcount
    if code.co_flags & 0x04:
        parameters.append('*' + names[position])
        position += 1
    elif kwcount:
        parameters.append('*')
    for name in names[count:count + kwcount]:
        parameters.append(name + ('=' + repr(kwdefaults[name]) if name in kwdefaults else ''))
    if code.co_flags & 0x08:
        parameters.append('**' + names[position])
    return Signature(parameters[skip:])


def getdoc(obj):
    """Doc string with its indentation removed, or None."""
    doc = getattr(obj, '__doc__', None)
    if not isinstance(doc, str):
        return None
    lines = doc.expandtabs().split('\n')
    margin = min([_indent(l) for l in lines[1:] if l.strip()] or [0])
    return '\n'.join([lines[0].strip()] + [l[margin:].rstrip() for l in lines[1:]]).strip()
